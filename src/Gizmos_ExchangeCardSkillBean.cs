using System.Collections.Generic;

/// <summary>
/// 交换技能: 把 fromNum 个 fromColor 球换成 toNum 个 toColor 球
/// </summary>
public class Gizmos_ExchangeCardSkillBean
{
    public List<Exchange> exchangeList = new List<Exchange>();

    public class Exchange
    {
        public int fromColor;   // 输入颜色
        public int fromNum;     // 输入数量
        public int toColor;     // 输出颜色
        public int toNum;       // 输出数量
    }
}
