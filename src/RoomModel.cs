/// <summary>
/// 房间模型
/// </summary>
public class RoomModel
{
    /// <summary>
    /// Fields are mapped from JSON by name; keep the lowercase names.
    /// </summary>
    public string gameid;
    public int gametype;
    public int roomtime;
    public int nownum;
    public int roomid;
    //房间标题
    public string roomtitle;
    //是否是系统房间 1是 0不是
    public int issystem;
    //房间状态 1开始可以加入 2游戏已经开始
    public int roomstatus;
}
