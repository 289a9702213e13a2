namespace Stones
{
    /// <summary>
    /// 城市牌数据
    /// </summary>
    public class CityCardBean
    {
    }
}
