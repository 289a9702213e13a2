using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对战面板: 显示玩家的金币和钻石
/// </summary>
public class PKGameDlg : MonoBehaviour
{
    [SerializeField]
    private Text textGold;
    [SerializeField]
    private Text textDiamond;

    public void RefreshPlayerInfo()
    {
        UserData userData = NetManager.Instance().userData;
        textGold.text = userData.gold.ToString();
        textDiamond.text = userData.diamond.ToString();
    }
}
