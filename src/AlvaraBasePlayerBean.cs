using System.Collections.Generic;

/// <summary>
/// 大厅同桌玩家消息体
/// </summary>
public class AlvaraBasePlayerBean
{

	public int playerId;

	/// <summary>
	/// 玩家昵称
	/// </summary>
	public string nickname;			

	/// <summary>
	/// 玩家头像
	/// </summary>
	public string iconUrl;

	public int seatNum;

	public bool isrobot;

	/// <summary>
	/// VIP标志
	/// </summary>
	public bool isVip;

	/// <summary>
	/// 离线标志
	/// </summary>
	public bool offLine;

	/// <summary>
	/// The standings. 第几名
	/// </summary>
	public int standings;

    /// <summary>
    /// 经验
    /// </summary>
    public int exp;

    /// <summary>
    /// 头饰列表
    /// </summary>
    public List<string> skinUrlList = new List<string>();

    public int gold;

	/// <summary>
	/// 是否获胜
	/// </summary>
	public int iswin;

	/// <summary>
	/// 是否逃跑
	/// </summary>
	public bool isescape;  

	/// <summary>
	/// 排序号
	/// </summary>
	public int sortnum;

	public bool hasFinishLastTurn;

	// 这玩家没有操作的次数
	public int noActionCount;

	/// <summary>
	/// Copies only the identity and seat fields. Result fields and counters keep their old values.
	/// </summary>
	public void RefreshBaseInfo( AlvaraBasePlayerBean bean )
	{
		playerId = bean.playerId;
		nickname = bean.nickname;
		iconUrl = bean.iconUrl;
        isVip = bean.isVip;
        seatNum = bean.seatNum;
		isrobot = bean.isrobot;
        offLine = bean.offLine;
        // The list is shared with the source bean, not copied, so later changes to either are seen
        // by both.
        skinUrlList = bean.skinUrlList;
	}

	/// <summary>
	/// Copies the per-player fields from the game-over result. userid and sortnum are not copied.
	/// </summary>
	public void SetAddInfo(AlvaraJavaGameOverPlayerBean bean)
	{
		standings = bean.standings;
		exp = bean.exp;
        gold = bean.gold;
        iswin = bean.iswin;
        isescape = bean.isescape;
    }
}
