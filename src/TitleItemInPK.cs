/*
 * One cell in a scrollable list of titles inside SetTitleDlg, acting as a radio button that can
 * also be switched off. ScrollCellIndex fills the cell from the shared title list and restores its
 * check state from the dialog's id. OnClick_Choose updates that id and the sprites of every cell.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleItemInPK : MonoBehaviour
{
    [SerializeField]
    private Text textName;
    public Image imgBtn;
    public bool checkOn = false;

    private SetTitleDlg dlg;
    /// <summary>
    /// Starts at -200, which differs from the -1 used for no title, until ScrollCellIndex assigns a
    /// real id.
    /// </summary>
    private int id = -200;


    private void Awake()
    {
        GameObject obj = GameObject.Find("/Canvas/UIRoot/PopWindow/SetTitleDlg");
        dlg = obj.GetComponent<SetTitleDlg>();
    }

    public void OnClick_Choose()
    {
        Transform content = dlg.transform.Find("ImageBG/Loop Vertical Scroll Rect/Content");
        // The state is read before the loop clears every cell, this one included. Clicking the
        // selected cell deselects it and sets the dialog's id to -1.
        bool wasOn = checkOn;
        for (int i = 0; i < content.childCount; i++)
        {
            Transform item = content.GetChild(i);
            TitleItemInPK itemScript = item.GetComponent<TitleItemInPK>();
            itemScript.imgBtn.sprite = dlg.btnOff;
            itemScript.checkOn = false;
        }
        if (!wasOn)
        {
            checkOn = true;
            dlg.id = id;
            imgBtn.sprite = dlg.btnOn;
        }
        else
        {
            checkOn = false;
            dlg.id = -1;
            imgBtn.sprite = dlg.btnOff;
        }
    }

    private void ScrollCellIndex(int idx)
    {
        List<TitleItemData> dataList = NetManager.Instance().userData.titleItemDataList;
        if (idx >= dataList.Count)
        {
            return;
        }
        id = dataList[idx].id;
        if (id == -1)
        {
            textName.text = "无";
        }
        else
        {
            textName.text = dataList[idx].title;
        }

        // Recycled cells take their check state from dlg.id, so the selection survives scrolling.
        if (id == dlg.id)
        {
            checkOn = true;
            imgBtn.sprite = dlg.btnOn;
        }
        else
        {
            checkOn = false;
            imgBtn.sprite = dlg.btnOff;
        }
    }

}
