/*
 * Holds one player's state. ResetHeroInfo fills the hero skill entries and the per-turn counters
 * whenever a hero is set, and the panels read these fields to draw and to check moves.
 */
using System.Collections.Generic;

/// <summary>
/// 玩家数据
/// </summary>
public class Cita_PlayerData
{
    //每个英雄(1-8)的技能
    private static readonly int[][] HERO_SKILLS = new int[][] {
        new int[] { },
        new int[] { (int)Cita_RoleSkill.KILL },
        new int[] { (int)Cita_RoleSkill.STEAL },
        new int[] { (int)Cita_RoleSkill.EXCHANGE_CARD, (int)Cita_RoleSkill.EXCHANGE_PLAYER },
        new int[] { (int)Cita_RoleSkill.GET_SHIT_COIN },
        new int[] { (int)Cita_RoleSkill.GET_PURPLE_COIN },
        new int[] { (int)Cita_RoleSkill.GET_GREEN_COIN },
        new int[] { (int)Cita_RoleSkill.GET_2_CARDS },
        new int[] { (int)Cita_RoleSkill.GET_RED_COIN, (int)Cita_RoleSkill.DESTROY_BUILDCARD }
    };

    public int userid;
    public string nickName;
    public string iconUrl;
    public List<string> skinUrlList;
    public int seatNum;                                                     // 座位号
    public int coin;                                                        // 金币
    public int score;                                                       // 得分
    public int heroid;                                                      // 英雄编号, 0为未选择
    public bool isHeroAppear;                                               // 英雄是否已出场
    public List<int> cards = new List<int>();                               // 手牌
    public List<int> buildCards = new List<int>();                          // 建筑
    /// <summary>
    /// Keys are skill ids as strings; a true value means the skill has been used.
    /// </summary>
    public Dictionary<string, bool> skill = new Dictionary<string, bool>(); // 英雄技能: 是否已使用
    public List<string> skillKeys = new List<string>();                     // 英雄技能的顺序
    public Dictionary<string, bool> cardSkill = new Dictionary<string, bool>(); // 建筑卡牌技能: 是否已使用
    public int buildNum;                                                    // 本回合还可建造的数量
    public int pickNum;                                                     // 本回合还可拿金币或卡牌的次数

    //换成新的英雄: 技能和建筑卡牌技能都未使用, 建造与拿取次数重置(7号英雄可建造3座)
    public void ResetHeroInfo(int heroid, bool isHeroAppear)
    {
        this.heroid = heroid;
        this.isHeroAppear = isHeroAppear;

        skill.Clear();
        skillKeys.Clear();
        foreach (int skillid in HERO_SKILLS[heroid])
        {
            // skill and skillKeys are filled together, so every key in skillKeys has a flag in
            // skill; for example, hero 3 gets two keys in table order.
            skill.Add(skillid.ToString(), false);
            skillKeys.Add(skillid.ToString());
        }
        // The loop runs over a copy of the keys so that values can be written while iterating.
        // Existing card skills are kept and only marked unused.
        foreach (string key in new List<string>(cardSkill.Keys))
        {
            cardSkill[key] = false;
        }

        // For example, hero 7 may build 3 times this turn, and any other hero once.
        buildNum = (heroid == 7) ? 3 : 1;
        pickNum = 1;
    }
}
