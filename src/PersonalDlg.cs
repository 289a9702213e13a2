/// <summary>
/// 大厅的个人信息面板: 同登录界面的个人信息, 显示当前玩家的金币和钻石
/// </summary>
public class PersonalDlg : MainUI_PersonalDlg
{
    public void Refresh()
    {
        Refresh(NetManager.Instance().userData);
    }
}
