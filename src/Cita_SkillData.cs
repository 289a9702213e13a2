/*
 * Carries one skill use from a player: the skill id plus optional targets, where -1 marks an unset
 * hero, player or building and both card lists start empty.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家发动的技能(英雄技能或建筑卡牌技能)
/// </summary>
public class Cita_SkillData
{
    public int skillid;
    public int targetHeroid = -1;                       // 刺杀/偷取的英雄
    public int targetUserid = -1;                       // 交换手牌/消灭建筑的玩家
    public int destroyCardid = -1;                      // 要消灭的建筑
    public List<int> cards = new List<int>();           // 与牌堆交换的手牌
    public List<int> abandonCards = new List<int>();    // 丢弃的手牌

    /// <summary>
    /// The parameterless constructor leaves skillid at 0.
    /// </summary>
    public Cita_SkillData() { }

    public Cita_SkillData(int skillid)
    {
        this.skillid = skillid;
    }
}
