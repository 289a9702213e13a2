/// <summary>
/// 卡牌数据
/// </summary>
public class Gizmos_CardBean
{
    public int level;                                           // 卡牌等级
    public int payColor;                                        // 花费的球颜色 1黑 2蓝 3黄 4红 5万能
    public int payNum;                                          // 花费的球数量
    public Gizmos_ExchangeCardSkillBean exchangeCardSkillBean;  // 交换技能
}
