/// <summary>
/// Alvara base recover bean. 玩家操作断线重连消息体
/// </summary>
public class AlvaraBaseRecoverBean  
{
	/// <summary>
	/// 玩家id
	/// </summary>
	public int playerId;

	/// <summary>
	/// 剩余时间
	/// </summary>
	public int leftTime; 

	/// <summary>
	/// The index of the current seat.
	/// </summary>
	public int currentSeatNum;

	/// <summary>
	/// 当前玩家操作的状态  如果等于0  表示游戏刚刚开始，阶段还未开始
	/// </summary>
	public int currentActionState; 

}
