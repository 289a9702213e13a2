/// <summary>
/// 游戏结束时玩家的结果
/// </summary>
public class Cita_GameOverPlayerResult : GameOverPlayerInfo
{
    public int iswin;
    public ScoreSet scoreSet;

    /// <summary>
    /// 分数构成
    /// </summary>
    public class ScoreSet
    {
        public int buildScore;          // 建筑花费之和
        public int fiveTypeScore;       // 五种类型建筑
        public int firstFinishScore;    // 第一个完成7座建筑
        public int otherFinishScore;    // 其他完成7座建筑
        public int specialScore;        // 特殊建筑
        public int totalScore;
        public int lastHeroid;          // 最后一轮的英雄, 同分时比较
    }
}
