/// <summary>
/// 手牌的选择方式
/// </summary>
public enum Cita_HandCardSelectedType
{
    Type_Build,         // 建造: 最多选一张
    Type_AbandonCard,   // 弃牌: 最多选一张
    Type_Reset          // 重修(与牌堆交换): 可选多张
}
