/*
 * Carries the list of per-player results sent when a game ends.
 */
using System.Collections.Generic;



/// <summary>
/// 游戏结束消息体
/// </summary>
public class AlvaraJavaGameOverBean
{
	public List<AlvaraJavaGameOverPlayerBean> gameresults;
}
