/// <summary>
/// Alvara java order player bean. 玩家号码消息体
/// </summary>
public class AlvaraJaveOrderPlayerBean {
	
	/// <summary>
	/// 玩家id
	/// </summary>
	public int playerId;
	
	/// <summary>
	/// 号码 玩家大厅积分
	/// </summary>
	public int score;
	
	/// <summary>
	/// 玩家游戏服积分1
	/// </summary>
	public int score1;
	
	/// <summary>
	/// 玩家游戏服积分2
	/// </summary>
	public int score2;
}
