/// <summary>
/// 最近在线玩过的玩家
/// </summary>
public class XPRecentOnlineUserBean
{
    public UserModel bean;          // 玩家信息
}
