/// <summary>
/// 建筑卡牌技能编号(与英雄技能共用技能数据)
/// </summary>
public enum Cita_Card
{
    OBSERVATORY = 100,      // 22号建筑: 支付2枚金币, 获得3张卡牌
    EXPERIMENTLAB = 101     // 25号建筑: 丢弃1张手牌, 获得2枚金币
}
