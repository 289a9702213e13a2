/// <summary>
/// 使用一张交换卡牌
/// </summary>
public class Gizmos_PayBallCardActionBean
{
    public int cardIndex;   // 卡牌在玩家交换卡牌中的位置
    public int useBall;     // 使用的球颜色
    public int toBall;      // 换成的球颜色
    public int num;         // 数量
}
