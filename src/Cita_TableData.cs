/*
 * Holds the shared state of one table: the hero role piles, the draw and discard piles, and the
 * heroes marked by kill and steal.
 */
using System.Collections.Generic;

/// <summary>
/// 桌子数据: 英雄身份牌和牌堆
/// </summary>
public class Cita_TableData
{
    public List<int> heroRoles = new List<int>();           // 本轮可选的英雄
    public List<int> hideHeroRoles = new List<int>();       // 暗置(背面朝上)的英雄
    public List<int> showHeroRoles = new List<int>();       // 明置(正面朝上)的英雄, 本轮无人可选
    public List<int> selectedHeroRoles = new List<int>();   // 已被选择的英雄
    public List<int> freeCards = new List<int>();           // 牌堆
    public List<int> abandonCards = new List<int>();        // 弃牌堆
    public int killheroId = -1;                             // 被刺杀的英雄
    public int stealheroId = -1;                            // 被偷取的英雄

    public void InitTableData()
    {
        // Resets everything for a new game. The lists are emptied in place rather than replaced,
        // so any code holding one of them keeps a live reference.
        heroRoles.Clear();
        hideHeroRoles.Clear();
        showHeroRoles.Clear();
        selectedHeroRoles.Clear();
        freeCards.Clear();
        abandonCards.Clear();
        // -1 means no hero is killed or stolen; Cita_Robot compares against killheroId to skip a
        // turn.
        killheroId = -1;
        stealheroId = -1;
    }
}
