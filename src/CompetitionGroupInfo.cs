/// <summary>
/// 比赛组信息
/// </summary>
public class CompetitionGroupInfo
{
}
