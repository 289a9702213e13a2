/// <summary>
/// 游戏结束时玩家的积分: playerId, score(总分), score1(最后的英雄)
/// </summary>
public class Cita_PlayerScores : AlvaraJaveOrderPlayerBean
{
}
