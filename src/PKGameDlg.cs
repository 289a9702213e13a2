/// <summary>
/// 对战面板: 同登录界面的个人信息, 显示当前玩家的金币和钻石
/// </summary>
public class PKGameDlg : MainUI_PersonalDlg
{
    public void RefreshPlayerInfo()
    {
        Refresh(NetManager.Instance().userData);
    }
}
