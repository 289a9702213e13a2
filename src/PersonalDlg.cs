using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大厅的个人信息面板: 显示玩家的金币和钻石
/// </summary>
public class PersonalDlg : MonoBehaviour
{
    [SerializeField]
    private Text textGold;
    [SerializeField]
    private Text textDiamond;

    public void Refresh()
    {
        UserData userData = NetManager.Instance().userData;
        textGold.text = userData.gold.ToString();
        textDiamond.text = userData.diamond.ToString();
    }
}
