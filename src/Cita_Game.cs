/*
 * Keeps the client copy of a game of building cards and heroes: the player list, the table data
 * and whose turn it is. It updates that copy from OnRecv calls, one per message from the judge,
 * and each call ends by refreshing the affected player panels. OnRecvInitGameInfo must come first,
 * because the other handlers read playerDataList and tableData, which it sets. Only the local
 * player, identified through NetManager's userid, gets the action panel and skill buttons, and
 * only in Online or Single mode.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 富饶之地的客户端: 收到裁判(单机的机器人裁判, 教程, 联网的服务器)的消息, 保存玩家和桌子数据并显示.
/// </summary>
public class Cita_Game : MonoBehaviour
{
    private static Cita_Game instance;

    /// <summary>
    /// 进入游戏场景之前设置的运行模式
    /// </summary>
    public static RunMode runMode = RunMode.Online;

    public Cita_ResourceRoot resourceRoot;

    public Cita_PanelPlayer[] panelPlayerSlots;     // 7个玩家面板的位置, 0为自己
    public List<Cita_PanelPlayer> panelPlayerList = new List<Cita_PanelPlayer>(); // 本局用到的玩家面板
    public Cita_PanelPlayerAction panelPlayerAction;
    public Cita_PanelSelectCoinOrCardAction panelSelectCoinOrCardAction;
    public Cita_PanelSelectedHero panelSelectedHero;
    public Cita_PanelPreviewOrDestroyCard panelPreviewOrDestroyCard;
    public Cita_PanelSelectTargetHero panelSelectTargetHero;
    public Cita_UseCardSkillHint useCardSkillHint;
    public Cita_PanelTop panelTop;
    public Cita_PanelGameOver panelGameOver;
    public Cita_PanelVoice panelVoice;

    private List<Cita_PlayerData> playerDataList;
    private Cita_TableData tableData;
    /// <summary>
    /// -1 means nobody. It is set when a player starts choosing a hero or acting, and reset after
    /// the last hero choice and at game over.
    /// </summary>
    private int currentUserid = -1;                 // 正在选择英雄或行动的玩家

    public static Cita_Game Instance()
    {
        if (instance == null)
        {
            instance = GameObject.Find("Game").GetComponent<Cita_Game>();
        }
        return instance;
    }

    void Start()
    {
        // Card data is loaded first, because build-cost and score updates look cards up by ID.
        Cita_CardHelper.Instance().InitCards();
        if (IsRunMode(RunMode.Single))
        {
            Cita_RobotGameJudge.Instance().InitGame(NetManager.Instance().userData.curRoomData.maxNum);
        }
        else if (IsRunMode(RunMode.Tutorial))
        {
            Cita_GameGuide.Instance().StartGuide();
        }
        else
        {
            //联网和观战: 语音跨场景常驻, 显示它的麦克风和喇叭状态; 游戏由服务器的消息推进
            panelVoice.UpdateVoiceStates();
        }
    }

    public bool IsRunMode(params RunMode[] modes)
    {
        // True when the current mode is any of the given ones; with no arguments it is false.
        return System.Array.IndexOf(modes, runMode) >= 0;
    }

    //自己(本机用户)的ID
    public int GetMasterUserid()
    {
        return NetManager.Instance().userData.userid;
    }

    public int GetCurrentUserid()
    {
        return currentUserid;
    }

    public Cita_TableData GetTableData()
    {
        return tableData;
    }

    public Cita_PlayerData GetPlayerDataByUserid(int userid)
    {
        // Linear search; it returns null before the game is set up or when no player matches.
        if (playerDataList != null)
        {
            foreach (Cita_PlayerData playerData in playerDataList)
            {
                if (playerData.userid == userid)
                {
                    return playerData;
                }
            }
        }
        return null;
    }

    private Cita_PlayerData GetPlayerDataByHeroid(int heroid)
    {
        if (playerDataList != null)
        {
            foreach (Cita_PlayerData playerData in playerDataList)
            {
                if (playerData.heroid == heroid)
                {
                    return playerData;
                }
            }
        }
        return null;
    }

    public Cita_PanelPlayer GetPanelPlayerByUserid(int userid)
    {
        foreach (Cita_PanelPlayer panelPlayer in panelPlayerList)
        {
            if (panelPlayer.GetUserid() == userid)
            {
                return panelPlayer;
            }
        }
        return null;
    }

    //高亮(或取消高亮)其他玩家的面板, 点击高亮的面板即选中该玩家
    public void SetPanelPlayerHight(bool isHight, Cita_ClickPanelType clickPanelType)
    {
        // The local player's own panel is skipped, so only other players can be highlighted as
        // targets.
        foreach (Cita_PanelPlayer panelPlayer in panelPlayerList)
        {
            if (panelPlayer.GetUserid() != GetMasterUserid())
            {
                panelPlayer.SetHight(isHight, clickPanelType);
            }
        }
    }

    //建造花费: 拥有染坊(23)时类型4的建筑少花1枚金币
    public int GetBuildCost(Cita_PlayerData playerData, int cardid)
    {
        // For example, a type 4 card costing 5 costs 4 once card 23 is among the player's
        // buildings.
        Cita_CardData cardData = Cita_CardHelper.Instance().GetCardDataByID(cardid);
        if (cardData.type == 4 && playerData.buildCards.Contains(23))
        {
            return cardData.cost - 1;
        }
        return cardData.cost;
    }

    private void UpdatePanelPlayer(int userid)
    {
        Cita_PanelPlayer panelPlayer = GetPanelPlayerByUserid(userid);
        if (panelPlayer != null)
        {
            panelPlayer.UpdateHeroRole();
            panelPlayer.UpdatePlayerInfo();
        }
    }

    /*
     * 1.9.1 游戏开局: 自己在0号位, 其他玩家按座位顺序排开
     */
    public void OnRecvInitGameInfo(List<Cita_PlayerData> list, Cita_TableData tableData)
    {
        this.playerDataList = list;
        this.tableData = tableData;

        // masterSeat stays 0 if the local user is not in the list.
        int masterSeat = 0;
        foreach (Cita_PlayerData playerData in list)
        {
            if (playerData.userid == GetMasterUserid())
            {
                masterSeat = playerData.seatNum;
            }
        }
        // Every slot is hidden first, so slots beyond this game's player count stay hidden.
        panelPlayerList.Clear();
        foreach (Cita_PanelPlayer panelPlayer in panelPlayerSlots)
        {
            panelPlayer.gameObject.SetActive(false);
        }
        foreach (Cita_PlayerData playerData in list)
        {
            // Rotates seats so the local player lands in slot 0: with 4 players and the local seat
            // at 2, seat 1 goes to (1 - 2 + 4) % 4 = 3. Adding list.Count keeps the left side
            // non-negative, because C#'s % keeps the sign of the dividend.
            Cita_PanelPlayer panelPlayer = panelPlayerSlots[(playerData.seatNum - masterSeat + list.Count) % list.Count];
            panelPlayer.Init(playerData.userid);
            panelPlayerList.Add(panelPlayer);
            UpdatePanelPlayer(playerData.userid);
        }

        // The deal animation runs after the panels are set up, because it reads heroRoles from the
        // new table data.
        panelSelectedHero.PlayAnimPlaceHero();
    }

    /*
     * 1.9.2 新一轮: 新的英雄牌, 所有玩家的英雄重置
     */
    public void OnRecvInitNewRound(Cita_TableData tableData)
    {
        this.tableData = tableData;
        foreach (Cita_PlayerData playerData in playerDataList)
        {
            // Every player's hero goes back to 0 before the new hero cards are dealt.
            playerData.ResetHeroInfo(0, false);
            UpdatePanelPlayer(playerData.userid);
        }
        panelSelectedHero.PlayAnimPlaceHero();
    }

    /*
     * 1.9.3 玩家开始选择英雄
     */
    public void OnRecvSelectHeroRoleStart(int userid, int timeout, bool isLast)
    {
        currentUserid = userid;
        panelSelectedHero.ShowPlayerSelectedHero(isLast, userid);
        panelTop.StartCountDown(timeout);
    }

    /*
     * 1.9.4 玩家选择英雄完成; 自己选完后不能再选, 收起选择面板; 最后一个选择完成时, 没被选的英雄都暗置
     */
    public void OnRecvSelectHeroRoleComplete(int userid, int heroid, bool isLast)
    {
        panelTop.StopCountDown();
        // The chosen hero is recorded on the table first, so the isLast pass below counts it as
        // taken.
        tableData.selectedHeroRoles.Add(heroid);
        GetPlayerDataByUserid(userid).ResetHeroInfo(heroid, false);
        panelSelectedHero.GetSelectedHeroPosition(userid, heroid);
        UpdatePanelPlayer(userid);
        if (userid == GetMasterUserid())
        {
            panelSelectedHero.Dismiss();
        }

        if (isLast)
        {
            // Every table hero that nobody chose moves to hideHeroRoles; for example, 8 heroes and
            // 6 choices leave 2 hidden.
            foreach (int heroRoleid in tableData.heroRoles)
            {
                if (!tableData.selectedHeroRoles.Contains(heroRoleid))
                {
                    tableData.hideHeroRoles.Add(heroRoleid);
                }
            }
            currentUserid = -1;
            panelSelectedHero.Dismiss();
        }
    }

    /*
     * 1.9.4 英雄开始行动: 被刺杀的英雄不行动; 被偷取的英雄的金币归2号英雄; 6号英雄多得1枚金币
     */
    public void OnRecvPlayerActionStart(int heroid, int timeout)
    {
        Cita_PlayerData playerData = GetPlayerDataByHeroid(heroid);
        // currentUserid becomes -1 when no player holds this hero, and the handler then stops.
        currentUserid = playerData != null ? playerData.userid : -1;
        if (playerData == null)
        {
            return;
        }
        // A killed hero only gets a message: it is not marked as appeared and no countdown starts.
        if (heroid == tableData.killheroId)
        {
            CommonFunc.ShowMessage(string.Format("{0}号英雄被刺杀, {1}本回合不能行动", heroid, playerData.nickName), 1.5f, null);
            return;
        }

        playerData.isHeroAppear = true;
        // Coins move before hero 6's bonus, so a robbed hero 6 holding 3 coins ends with 1 and the
        // thief gains 3. stealheroId is reset so the theft happens only once.
        if (heroid == tableData.stealheroId)
        {
            Cita_PlayerData thief = GetPlayerDataByHeroid(2);
            if (thief != null)
            {
                thief.coin += playerData.coin;
                playerData.coin = 0;
                UpdatePanelPlayer(thief.userid);
            }
            tableData.stealheroId = -1;
        }
        if (heroid == 6)
        {
            playerData.coin += 1;
        }
        UpdatePanelPlayer(playerData.userid);
        panelTop.StartCountDown(timeout);

        // Action buttons open only for what is left: coin-or-card needs pickNum > 0 and building
        // needs buildNum > 0.
        if (playerData.userid == GetMasterUserid() && IsRunMode(RunMode.Online, RunMode.Single))
        {
            panelPlayerAction.Show();
            panelPlayerAction.SetBtnCoinOrCardClickEnable(playerData.pickNum > 0);
            panelPlayerAction.SetBtnBuildCardClickEnable(playerData.buildNum > 0);
            panelPlayerAction.SetBtnActionStopClickEnable(true);
            GetPanelPlayerByUserid(playerData.userid).SetSkillClickEnable(true);
        }
    }

    /*
     * 1.9.4 玩家行动结束
     */
    public void OnRecvPlayerActionComplete(int userid, int heroid)
    {
        panelTop.StopCountDown();
        // Closes the local player's panels and removes any target highlight left from a skill.
        if (userid == GetMasterUserid())
        {
            panelPlayerAction.Dismiss();
            panelSelectCoinOrCardAction.Dismiss();
            SetPanelPlayerHight(false, Cita_ClickPanelType.None);
            GetPanelPlayerByUserid(userid).SetSkillClickEnable(false);
        }
        UpdatePanelPlayer(userid);
    }

    /*
     * 1.9.5 玩家拿2枚金币
     */
    public void OnRecvPlayerActionPickCoin(int userid)
    {
        Cita_PlayerData playerData = GetPlayerDataByUserid(userid);
        playerData.coin += 2;
        // pickNum counts the coin-or-card actions left this turn, and either choice uses one.
        playerData.pickNum--;
        UpdatePanelPlayer(userid);
        if (userid == GetMasterUserid())
        {
            panelPlayerAction.SetBtnCoinOrCardClickEnable(false);
        }
    }

    /*
     * 1.9.6 玩家抽卡: 自己从两张中选一张; 有30号建筑时两张都留下
     */
    public void OnRecvPlayerActionPickCardAskfor(int userid, List<int> cards)
    {
        Cita_PlayerData playerData = GetPlayerDataByUserid(userid);
        playerData.pickNum--;
        // With card 30 built, both offered cards are kept here and
        // OnRecvPlayerActionPickCardComplete adds nothing; without it, only the chosen card is
        // added there.
        if (playerData.buildCards.Contains(30))
        {
            playerData.cards.AddRange(cards);
        }
        if (userid == GetMasterUserid())
        {
            panelPlayerAction.SetBtnCoinOrCardClickEnable(false);
            panelSelectCoinOrCardAction.ShowPickCards(cards);
        }
    }

    /*
     * 1.9.7 抽卡完成
     */
    public void OnRecvPlayerActionPickCardComplete(int userid, int cardid)
    {
        Cita_PlayerData playerData = GetPlayerDataByUserid(userid);
        if (!playerData.buildCards.Contains(30))
        {
            playerData.cards.Add(cardid);
        }
        UpdatePanelPlayer(userid);
    }

    /*
     * 1.9.8 玩家建造卡牌
     */
    public void OnRecvPlayerActionBuildCard(int userid, int cardid)
    {
        Cita_PlayerData playerData = GetPlayerDataByUserid(userid);
        if (cardid == 22)
        {
            // Building card 22 or 25 puts that card's skill into cardSkill as false; using the
            // skill later sets it to true.
            playerData.cardSkill[((int)Cita_Card.OBSERVATORY).ToString()] = false;
        }
        else if (cardid == 25)
        {
            playerData.cardSkill[((int)Cita_Card.EXPERIMENTLAB).ToString()] = false;
        }
        // Coins pay the GetBuildCost price, which is computed before the card joins buildCards, so
        // card 23 does not discount itself. Score gains the full printed cost.
        playerData.coin -= GetBuildCost(playerData, cardid);
        playerData.score += Cita_CardHelper.Instance().GetCardDataByID(cardid).cost;
        playerData.cards.Remove(cardid);
        playerData.buildCards.Add(cardid);
        playerData.buildNum--;
        UpdatePanelPlayer(userid);
        if (userid == GetMasterUserid() && IsRunMode(RunMode.Online, RunMode.Single))
        {
            panelPlayerAction.SetBtnBuildCardClickEnable(playerData.buildNum > 0);
        }
    }

    /*
     * 发动技能的结果
     */
    public void OnRecvPlayerActionUseSkill(int userid, Cita_SkillData skillData, Cita_SkillResult skillResult)
    {
        Cita_PlayerData playerData = GetPlayerDataByUserid(userid);
        Cita_PlayerData target = GetPlayerDataByUserid(skillData.targetUserid);
        // Role skills and card skills share one switch, so their numeric values must differ, since
        // C# rejects duplicate case labels.
        switch (skillData.skillid)
        {
            case (int)Cita_RoleSkill.KILL:
                tableData.killheroId = skillData.targetHeroid;
                CommonFunc.ShowMessage(string.Format("{0}刺杀了{1}号英雄", playerData.nickName, skillData.targetHeroid), 1.5f, null);
                break;
            case (int)Cita_RoleSkill.STEAL:
                tableData.stealheroId = skillData.targetHeroid;
                CommonFunc.ShowMessage(string.Format("{0}偷取{1}号英雄的金币", playerData.nickName, skillData.targetHeroid), 1.5f, null);
                break;
            case (int)Cita_RoleSkill.EXCHANGE_CARD:
                foreach (int cardid in skillData.cards)
                {
                    playerData.cards.Remove(cardid);
                }
                break;
            case (int)Cita_RoleSkill.EXCHANGE_PLAYER:
                // Swaps the two list references, so each player now holds the other's hand list.
                List<int> myCards = playerData.cards;
                playerData.cards = target.cards;
                target.cards = myCards;
                UpdatePanelPlayer(target.userid);
                break;
            case (int)Cita_RoleSkill.GET_ANY_COIN:
                playerData.coin++;
                break;
            case (int)Cita_RoleSkill.DESTROY_BUILDCARD:
                // Destroying a card that costs 4 removes 4 from the target's score and takes 3
                // coins from the user.
                int cost = Cita_CardHelper.Instance().GetCardDataByID(skillData.destroyCardid).cost;
                target.buildCards.Remove(skillData.destroyCardid);
                target.score -= cost;
                playerData.coin -= cost - 1;
                UpdatePanelPlayer(target.userid);
                break;
            case (int)Cita_Card.OBSERVATORY:
            case (int)Cita_Card.EXPERIMENTLAB:
                playerData.cardSkill[skillData.skillid.ToString()] = true;
                foreach (int cardid in skillData.abandonCards)
                {
                    playerData.cards.Remove(cardid);
                }
                break;
        }
        //金币类技能和卡牌技能的金币, 得到的卡牌
        if (skillData.skillid != (int)Cita_RoleSkill.GET_ANY_COIN)
        {
            // GET_ANY_COIN already added its single coin above, so skillResult.coin is applied
            // only for the other skills.
            playerData.coin += skillResult.coin;
        }
        if (skillResult.cards != null)
        {
            playerData.cards.AddRange(skillResult.cards);
        }
        // Only skills already in the player's skill table are set to true.
        if (playerData.skill.ContainsKey(skillData.skillid.ToString()))
        {
            playerData.skill[skillData.skillid.ToString()] = true;
        }
        UpdatePanelPlayer(userid);
    }

    /*
     * 1.9.9 游戏结束: 显示结果; 单机时告知裁判
     */
    public void OnRecvGameOver(List<Cita_GameOverPlayerResult> playerResultList)
    {
        currentUserid = -1;
        panelTop.StopCountDown();
        panelPlayerAction.Dismiss();
        panelGameOver.Show(playerResultList);
        if (IsRunMode(RunMode.Single))
        {
            Cita_RobotGameJudge.Instance().OnGameOver();
        }
    }
}
