using System.Collections.Generic;

/// <summary>
/// 玩家数据: 四种颜色的球数, 交换技能卡牌, 建造减免技能
/// </summary>
public class Gizmos_PlayerBean
{
    public int black;                                   // 黑球数量
    public int blue;                                    // 蓝球数量
    public int yellow;                                  // 黄球数量
    public int red;                                     // 红球数量
    public int enableFreeBuildCard1Num;                 // 免费建造一级卡牌次数
    public int enableBuildSearchCardMinus1BallNum;      // 建造搜索卡牌减免的球数
    public int enableBuildOrderCardMinus1BallNum;       // 建造出牌规则卡牌减免的球数
    public int enableBuildCard2Minus1BallNum;           // 建造二级卡牌减免的球数
    public List<Gizmos_CardBean> exchangeCards = new List<Gizmos_CardBean>();  // 拥有交换技能的卡牌
    public List<Gizmos_CardBean> wantCards = new List<Gizmos_CardBean>();      // 出牌规则对应的卡牌
}
