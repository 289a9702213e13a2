/*
 * On every enable, sizes the loop scroll list to the player's title count and refills its cells,
 * so the list reflects any titles read since it was last opened.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选择头衔的对话框: 打开时用玩家的头衔列表填充循环列表, 每行(TitleItemInPK)选中时设置id
/// </summary>
public class SetTitleDlg : MonoBehaviour
{
    public int id = -1;             // 选中的头衔ID, -1为无
    public Sprite btnOn;
    public Sprite btnOff;
    [SerializeField]
    private LoopVerticalScrollRect scrollRect;

    private void OnEnable()
    {
        scrollRect.totalCount = NetManager.Instance().userData.titleItemDataList.Count;
        scrollRect.RefillCells();
    }
}
