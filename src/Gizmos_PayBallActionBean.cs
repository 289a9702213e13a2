using System.Collections.Generic;

/// <summary>
/// 建造卡牌的支付: 支付的球和使用的交换卡牌
/// </summary>
public class Gizmos_PayBallActionBean
{
    public List<int> payBalls;                                  // 支付的球颜色, 每个球一项
    public List<Gizmos_PayBallCardActionBean> useCardActions;   // 按顺序使用的交换卡牌
}
