namespace Stones
{
    /// <summary>
    /// 手牌状态
    /// </summary>
    public enum CardState
    {
    }
}
