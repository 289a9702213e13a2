/*
 * Writes the player's gold and diamond counts into two inspector-assigned Text fields each time
 * Refresh is called with user data.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 登录界面主面板的个人信息: 显示玩家的金币和钻石
/// </summary>
public class MainUI_PersonalDlg : MonoBehaviour
{
    [SerializeField]
    protected Text textGold;
    [SerializeField]
    protected Text textDiamond;

    public void Refresh(UserData userData)
    {
        textGold.text = userData.gold.ToString();
        textDiamond.text = userData.diamond.ToString();
    }
}
