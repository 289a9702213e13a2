using System.Collections.Generic;

/// <summary>
/// 技能的结果: 得到(或付出)的金币, 得到的卡牌
/// </summary>
public class Cita_SkillResult
{
    public int coin;
    public List<int> cards;
}
