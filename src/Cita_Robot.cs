/*
 * Drives a computer player from the judge's events. Each handler first checks that the event is
 * addressed to this robot, then schedules the matching decision with Invoke after thinkTime
 * seconds. Decisions read the table and player data passed to Init and reply through
 * Cita_SendMessageToRobotJudge. A turn starts in PickCoinOrCard: either cards are requested and
 * the offer returns through PickCard, or coin is taken directly. Both paths end in
 * BuildAndComplete, which builds and then closes the hero's action. Init must run before any event
 * arrives, because every handler reads playerData.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单机模式的电脑玩家: 收到裁判的消息后想一会儿, 再通过 Cita_SendMessageToRobotJudge 做出选择.
/// 选英雄时随机选一个还可选的英雄; 行动时手里没有可建的牌就抽卡(留下花费高的), 否则拿金币;
/// 然后建造买得起的最贵的牌, 结束回合.
/// </summary>
public class Cita_Robot : MonoBehaviour
{
    /// <summary>
    /// Delay in seconds before each scheduled decision; with the default 1.0, a coin turn waits 2
    /// seconds in total before building.
    /// </summary>
    public float thinkTime = 1.0f;

    private Cita_TableData tableData;
    private List<Cita_PlayerData> playerDataList;
    private Cita_PlayerData playerData;
    private List<int> pickCards;

    public void Init(Cita_TableData tableData, List<Cita_PlayerData> playerDataList, Cita_PlayerData playerData)
    {
        this.tableData = tableData;
        this.playerDataList = playerDataList;
        this.playerData = playerData;
    }

    public void OnRecvSelectHeroRoleStart(int userid, int timeout, bool isLast)
    {
        if (userid == playerData.userid)
        {
            Invoke("SelectHeroRole", thinkTime);
        }
    }

    public void OnRecvPlayerActionStart(int heroid, int timeout)
    {
        // A hero whose id equals killheroId gets no action, so the robot stays silent on that
        // turn.
        if (heroid == playerData.heroid && heroid != tableData.killheroId)
        {
            Invoke("PickCoinOrCard", thinkTime);
        }
    }

    public void OnRecvPlayerActionPickCardAskfor(int userid, List<int> cards)
    {
        if (userid == playerData.userid)
        {
            // Kept for PickCard, which runs later through Invoke and so cannot take arguments.
            pickCards = cards;
            Invoke("PickCard", thinkTime);
        }
    }

    private void SelectHeroRole()
    {
        // Candidates are this round's heroes minus those already chosen; one of them is picked
        // through Cita_Tools.Random.
        List<int> heroids = new List<int>();
        foreach (int heroid in tableData.heroRoles)
        {
            if (!tableData.selectedHeroRoles.Contains(heroid))
            {
                heroids.Add(heroid);
            }
        }
        Cita_SendMessageToRobotJudge.Instance().SendSelectHeroRoleComplete(playerData.userid, heroids[Cita_Tools.Random(0, heroids.Count)]);
    }

    private void PickCoinOrCard()
    {
        // int.MaxValue removes the cost limit, so this only asks whether any unbuilt hand card
        // exists; with none, cards are requested and the offer comes back through
        // OnRecvPlayerActionPickCardAskfor.
        if (GetCardToBuild(int.MaxValue) == -1)
        {
            Cita_SendMessageToRobotJudge.Instance().SendPlayerActionPickCardAskfor(playerData.userid);
        }
        else
        {
            Cita_SendMessageToRobotJudge.Instance().SendPlayerActionPickCoin(playerData.userid);
            Invoke("BuildAndComplete", thinkTime);
        }
    }

    private void PickCard()
    {
        // Keeps the first card of the highest cost: offered costs 3, 5, 5 pick the first 5.
        int cardid = pickCards[0];
        foreach (int item in pickCards)
        {
            if (Cita_CardHelper.Instance().GetCardDataByID(item).cost > Cita_CardHelper.Instance().GetCardDataByID(cardid).cost)
            {
                cardid = item;
            }
        }
        Cita_SendMessageToRobotJudge.Instance().SendPlayerActionPickCardComplete(playerData.userid, cardid);
        // After the choice, the build step follows just as on the coin path.
        Invoke("BuildAndComplete", thinkTime);
    }

    private void BuildAndComplete()
    {
        // Recomputed after every build request from the current playerData.coin, so each choice
        // uses the coin and buildNum values as they stand after the previous request.
        int cardid = GetCardToBuild(playerData.coin);
        while (playerData.buildNum > 0 && cardid != -1)
        {
            Cita_SendMessageToRobotJudge.Instance().SendPlayerActionBuildCard(playerData.userid, cardid);
            cardid = GetCardToBuild(playerData.coin);
        }
        // Sent once the loop stops, whether or not anything was built.
        Cita_SendMessageToRobotJudge.Instance().SendHeroActionComplete(playerData.userid, playerData.heroid);
    }

    //花费不超过maxCost且还没建造过的手牌中最贵的一张, 没有则为-1
    private int GetCardToBuild(int maxCost)
    {
        // -1 in both means no candidate yet; any cost of 0 or more beats it.
        int best = -1;
        int bestCost = -1;
        foreach (int cardid in playerData.cards)
        {
            int cost = Cita_CardHelper.Instance().GetCardDataByID(cardid).cost;
            // Cards of type 4 count one cheaper when card 23 is among this player's buildings; for
            // example, a cost-3 card of that type is compared as 2.
            if (Cita_CardHelper.Instance().GetCardDataByID(cardid).type == 4 && playerData.buildCards.Contains(23))
            {
                cost--;
            }
            // Strictly greater keeps the earliest card among equal costs.
            if (cost <= maxCost && cost > bestCost && !playerData.buildCards.Contains(cardid))
            {
                best = cardid;
                bestCost = cost;
            }
        }
        return best;
    }
}
