using LitJson;

public class UserModel
{
    public UserModel()
    {
        // userid starts as an empty string so it is never null before data is filled in; the other
        // strings start as null.
        userid = string.Empty;
    }
    /// <summary>
    /// 用户Id
    /// </summary>
    public string userid;
    /// <summary>
    /// 用户名/手机号
    /// </summary>
    public string username;
    /// <summary>
    /// 昵称
    /// </summary>
    public string nickname;
    /// <summary>
    /// 头像
    /// </summary>
    public string avatarurl;
    /// <summary>
    /// 玩家等级
    /// </summary>
    public int level;
    /// <summary>
    /// 经验
    /// </summary>
    public int exp;
    /// <summary>
    /// 总局数
    /// </summary>
    public int total_game_number;
    /// <summary>
    /// 赢得杰克游戏次数
    /// </summary>
    public int win_game_jack;
    /// <summary>
    /// 输掉杰克游戏次数
    /// </summary>
    public int lose_game_jack;
    /// <summary>
    /// 赢得警探游戏次数
    /// </summary>
    public int win_game_police;
    /// <summary>
    /// 输掉警探游戏次数
    /// </summary>
    public int lose_game_police;
}
