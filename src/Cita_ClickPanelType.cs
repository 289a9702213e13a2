/// <summary>
/// 玩家面板高亮时点击它的用途
/// </summary>
public enum Cita_ClickPanelType
{
    None,
    Type_DestroyCard,   // 选择要消灭其建筑的玩家
    Type_ExchangeCard   // 选择交换手牌的玩家
}
