/// <summary>
/// 游戏结束单人消息体
/// </summary>
public class AlvaraJavaGameOverPlayerBean
{
	
	/// <summary>
	/// 玩家id
	/// </summary>
	public int userid;
	
    /// <summary>
    /// 该局的名次
    /// </summary>
	public int standings;

    /// <summary>
    /// 经验值
    /// </summary>
	public int exp;

    /// <summary>
    /// 金币
    /// </summary>
	public int gold;

    /// <summary>
    /// 游戏记录结果 0：失败，1：胜利，2：平局
    /// </summary>
	public int iswin;

    /// <summary>
    /// 是否没有到游戏结束就中途退出了
    /// </summary>
	public bool isescape;

    /// <summary>
    /// 游戏正常完成之后有效，积分号码，用于决定排序.
    /// </summary>
	public int sortnum;

}
