namespace Stones
{
    /// <summary>
    /// 手牌数据
    /// </summary>
    public class CardBean
    {
    }
}
