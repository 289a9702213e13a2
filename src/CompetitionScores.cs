using System.Collections.Generic;

/// <summary>
/// 比赛积分榜
/// </summary>
public class CompetitionScores
{
    public List<RankItemData> raceScoreList = new List<RankItemData>();    // 积分榜
}
