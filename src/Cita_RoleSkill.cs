/// <summary>
/// 英雄技能编号, 按英雄顺序编号(8号英雄的技能为12和13)
/// </summary>
public enum Cita_RoleSkill
{
    KILL = 1,               // 1号英雄: 刺杀一名英雄
    STEAL = 2,              // 2号英雄: 偷取一名英雄的金币
    EXCHANGE_CARD = 3,      // 3号英雄: 用手牌与牌堆交换
    EXCHANGE_PLAYER = 4,    // 3号英雄: 与一名玩家交换手牌
    GET_SHIT_COIN = 5,      // 4号英雄: 每座类型3建筑得1金币
    GET_PURPLE_COIN = 6,    // 5号英雄: 每座类型1建筑得1金币
    GET_GREEN_COIN = 7,     // 6号英雄: 每座类型0建筑得1金币
    GET_ANY_COIN = 8,       // 得1金币
    GET_2_CARDS = 9,        // 7号英雄: 得2张卡牌
    GET_YELLOW_COIN = 10,
    GET_RAREST_COIN = 11,
    GET_RED_COIN = 12,      // 8号英雄: 每座类型2建筑得1金币
    DESTROY_BUILDCARD = 13  // 8号英雄: 消灭一座建筑
}
