public class AlvaraSurrenderResultBean 
{
	
	/// <summary>
	/// 投降失败标志
	/// </summary>
	public int failedStatusCode; 

	/// <summary>
	/// 投降者id
	/// </summary>
	public int surrenderPlayerId;

	/// <summary>
	/// 到时间后退出
	/// </summary>
	public int leftTime; 

}
