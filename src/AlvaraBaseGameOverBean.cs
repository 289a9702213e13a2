/// <summary>
/// Holds one game's elapsed time and its count of manual player actions.
/// </summary>
public class AlvaraBaseGameOverBean
{

	public int useTime;  // 游戏用时
	public int useStep;  // 一局游戏中，玩家手动操作（100毫秒以内不算）次数
}
