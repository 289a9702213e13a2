//游戏结束玩家信息

public class AlvaraGameResultPlayerBean : AlvaraBasePlayerBean
{
    /** 分数 分值，与游戏的特性相关，可能没用*/
	public int score;
    /** 是否获胜 */
	public int isWin;
    /** 金币 */
	public int addGold;
    /** 添加排名 */
	public int addStanding;
    /** 添加经验 */
	public int addExp;
    /** 添加逃跑标记 */
	public bool isEscape;
}
