/// <summary>
/// 建筑卡牌数据
/// </summary>
public class Cita_CardData
{
    public int ID;
    public int type;    // 类型 0-4, 4为特殊建筑
    public int cost;    // 建造花费的金币, 也是建造得分
    public int num;     // 牌堆中的张数
}
