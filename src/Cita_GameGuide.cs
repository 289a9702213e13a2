/*
 * Runs the scripted tutorial match: it seeds five fake players and a table, then walks a step
 * counter, showing a guide overlay and enabling the UI each step needs. GoToStep prepares the
 * current step and shows the child overlay whose index equals the step. The UI calls OnStepFinish
 * when the player acts; it plays a simulated server reply, hides the overlay and starts AnimStart.
 * AnimStart waits, refreshes panels, increments step_num and calls GoToStep, looping until the
 * step passes STEP_MAX. playerList is filled at STEP_0 and read by later steps and by scoring.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cita_GameGuide : MonoBehaviour {
    /// <summary>
    /// Filled by Instance() on first call and reused afterwards.
    /// </summary>
    private static Cita_GameGuide instance = null;
    public enum GuideStep {
        STEP_0 = 0,  // 显示公告
        STEP_1 = 1,  // 选人
        STEP_2 = 2,  // 操作栏
        STEP_3 = 3,  // 拿币拿牌面板
        STEP_4 = 4,  // 拿币动画
        STEP_5 = 5,  // 建卡
        STEP_6 = 6,  // 技能面板
        STEP_7 = 7,  // 消灭卡
        STEP_8 = 8,  // 技能界面
        STEP_9 = 9,  // 预览/消灭
        STEP_10 = 10, // 消灭动画
        STEP_11 = 11, // 点击完成
        STEP_12 = 12, // 此技能消灭卡牌到此项结束，返回玩家操作栏
        STEP_13 = 13, // 此技能无卡可消灭，直接到此项结束，返回玩家操作栏
        STEP_14 = 14, // 以下技能无法直接消灭卡，直接到此项结束，返回玩家操作栏
        STEP_15 = 15,
        STEP_16 = 16,
        STEP_17 = 17,
        STEP_18 = 18,
        STEP_19 = 19,
        STEP_20 = 20,
        None = 21
    }

    /// <summary>
    /// Last step GoToStep handles; once step_num exceeds it the guide logs completion and stops, so
    /// STEP_14 onward never run.
    /// </summary>
    private const int STEP_MAX = 13;
    /// <summary>
    /// Seats created by InitPanelPlayerInfo: seat 0 is the local user, seats 1 to 4 are robots.
    /// Later steps index playerList up to 4 and rely on this count.
    /// </summary>
    private const int PLAYER_NUM = 5;

    /// <summary>
    /// Starts at STEP_0, the enum's zero value, and is only advanced by AnimStart, one step per
    /// pass.
    /// </summary>
    private GuideStep step_num;

    private List<Cita_PlayerData> playerList = new List<Cita_PlayerData>();
    private Cita_TableData tableData = new Cita_TableData();

    /// <summary>
    /// Stays -1 until InitPanelPlayerInfo runs at the end of STEP_0; later steps use it to reach
    /// the local player's panel.
    /// </summary>
    private int userid = -1;

    //---------------入口--------------------------------------------
    public static Cita_GameGuide Instance() {
        if (instance == null) {
            // Looks up the scene object named GameGuide once; later calls return the cached
            // component.
            instance = GameObject.Find("GameGuide").GetComponent<Cita_GameGuide>();
        }
        return instance;
    }

    //---------------开始引导--------------------------------------------
    public void StartGuide() {
        // Caches the instance before the first step so later lookups skip the scene search.
        Instance();
        GoToStep();
    }

    //---------------初始化玩家信息--------------------------------------------
    private void InitPanelPlayerInfo() {
        // Clears earlier seats so a rerun does not add players twice; the table is reset by
        // InitTableData before its role lists are filled.
        playerList.Clear();
        //
        tableData.InitTableData();
        tableData.heroRoles.Add(1);
        tableData.heroRoles.Add(2);
        tableData.heroRoles.Add(4);
        tableData.heroRoles.Add(6);
        tableData.heroRoles.Add(7);
        tableData.heroRoles.Add(8);

        tableData.hideHeroRoles.Add(3);

        tableData.showHeroRoles.Add(5);
        //
        for (int i = 0; i < PLAYER_NUM; i++) {
            Cita_PlayerData playerData = new Cita_PlayerData();
            playerData.skinUrlList = new List<string> ();
            // Seat 0 takes the logged-in user's id, name and icon, and the first worn skin if any
            // exist, otherwise a default skin.
            if (i == 0) {
                playerData.userid = NetManager.Instance().userData.userid; //用户编号
                playerData.nickName = NetManager.Instance().userData.nickname; //昵称
                playerData.iconUrl = NetManager.Instance().userData.iconurl; //系统头像
                userid = NetManager.Instance().userData.userid;
                if (NetManager.Instance().userData.wearedUrlList != null && NetManager.Instance().userData.wearedUrlList.Count > 0) {
                    playerData.skinUrlList.Add(NetManager.Instance().userData.wearedUrlList[0]);
                } else {
                    playerData.skinUrlList.Add("http://cdn.example/skin/base.png");
                }
            }
            else {
                // Robot ids count down from -100 by seat: seat 1 is -101, seat 4 is -104. Robots
                // share the user's icon and the default skin.
                playerData.userid = -100 - i;
                playerData.nickName = string.Format("机器人{0}号",i); //昵称
                playerData.iconUrl = NetManager.Instance().userData.iconurl; //系统头像
                playerData.skinUrlList.Add("http://cdn.example/skin/base.png");
            }

            // Every seat starts with 2 coins, no score, no hero and the same four hand cards;
            // built cards and skill tables start empty.
            playerData.seatNum = i; //座位号
            playerData.coin = 2; //建造令牌
            playerData.score = 0; //得分
            playerData.heroid = 0; //英雄编号

            // 测试用
            playerData.cards.Add(7);
            playerData.cards.Add(10);
            playerData.cards.Add(14);
            playerData.cards.Add(16);


            playerData.buildCards.Clear();
            playerData.skill.Clear();
            playerData.cardSkill.Clear();
            playerData.skillKeys.Clear();

            playerData.buildNum = 1; //玩家建造数限制
            playerData.pickNum = 1; //玩家建造数限制
            playerData.isHeroAppear = false; //英雄出现

            playerList.Add(playerData);

        }
        // Hands the seeded players and table to the game as if the server had sent the initial
        // game info.
        Cita_Game.Instance().OnRecvInitGameInfo(playerList, tableData);
    }

    //---------------主过程--------------------------------------------
    public void GoToStep() {
        // Only active in tutorial mode; otherwise the guide does nothing.
        if (Cita_Game.runMode != RunMode.Tutorial) {
            return;
        }
        if ((int)step_num > STEP_MAX) {
            Debug.Log("富饶之地新手教程讲解完毕！！！！！");
            return;
        }
        // Each case sets up the UI the player must use to finish the step; steps with no case here
        // (8, 10, 12) only swap the overlay. The matching result is played later by OnStepFinish
        // and AnimStart.
        switch (step_num) {
            case GuideStep.STEP_0:
                Cita_PanelGameGuideNotice.Instance().Show();
                break;
            case GuideStep.STEP_1:
                Cita_Game.Instance().OnRecvSelectHeroRoleStart(userid,45,false);
                break;
            case GuideStep.STEP_2:
                //先给按钮的事件（监听器）
                Cita_Game.Instance().panelPlayerAction.Show();
                // Only the coin-or-card button is clickable here; STEP_4, STEP_5 and STEP_11 reuse
                // the same three switches to move the focus to nothing, building and ending the
                // turn.
                Cita_Game.Instance().panelPlayerAction.SetBtnCoinOrCardClickEnable(true);
                Cita_Game.Instance().panelPlayerAction.SetBtnActionStopClickEnable(false);
                Cita_Game.Instance().panelPlayerAction.SetBtnBuildCardClickEnable(false);
                break;
            case GuideStep.STEP_3:
                Cita_Game.Instance().panelSelectCoinOrCardAction.Show();
                break;
            case GuideStep.STEP_4:
                Cita_Game.Instance().panelPlayerAction.SetBtnCoinOrCardClickEnable(false);
                Cita_Game.Instance().panelPlayerAction.SetBtnActionStopClickEnable(false);
                Cita_Game.Instance().panelPlayerAction.SetBtnBuildCardClickEnable(false);
                break;
            case GuideStep.STEP_5:
                Cita_Game.Instance().panelPlayerAction.SetBtnCoinOrCardClickEnable(false);
                Cita_Game.Instance().panelPlayerAction.SetBtnActionStopClickEnable(false);
                Cita_Game.Instance().panelPlayerAction.SetBtnBuildCardClickEnable(true);
                break;
            case GuideStep.STEP_6:
                // Skill flags are keyed by the enum value written as a string. STEP_6 sets
                // GET_RED_COIN false and DESTROY_BUILDCARD true, and STEP_7 reverses both, before
                // skill clicks are enabled.
                playerList[0].skill[((int)Cita_RoleSkill.GET_RED_COIN).ToString()] = false;
                playerList[0].skill[((int)Cita_RoleSkill.DESTROY_BUILDCARD).ToString()] = true;
                Cita_Game.Instance().GetPanelPlayerByUserid(userid).SetSkillClickEnable(true);
                break;
            case GuideStep.STEP_7:
                playerList[0].skill[((int)Cita_RoleSkill.GET_RED_COIN).ToString()] = true;
                playerList[0].skill[((int)Cita_RoleSkill.DESTROY_BUILDCARD).ToString()] = false;
                Cita_Game.Instance().GetPanelPlayerByUserid(userid).SetSkillClickEnable(true);
                break;
            case GuideStep.STEP_9:
                //显示消灭卡预览面板
                Cita_Game.Instance().panelPreviewOrDestroyCard.ShowDestroyCards(playerList[1].buildCards, playerList[1].userid);
                break;
            case GuideStep.STEP_11:
                Cita_Game.Instance().panelPlayerAction.SetBtnCoinOrCardClickEnable(false);
                Cita_Game.Instance().panelPlayerAction.SetBtnActionStopClickEnable(true);
                Cita_Game.Instance().panelPlayerAction.SetBtnBuildCardClickEnable(false);
                break;
            case GuideStep.STEP_13:
                // Ends the match with scores computed from the current playerList.
                Cita_Game.Instance().OnRecvGameOver(GetGameOverData());
                break;
            default:
                break;
        }
        // Runs for every step that gets past the checks above, including steps with no case.
        RefreshViewByStep();
    }

    //刷新场景
    void RefreshViewByStep() {
        // Overlays are matched to steps by position: child i is shown only when step_num equals i,
        // so the child order must follow the enum order.
        for (int i = 0; i < this.transform.childCount; i++) {
            if ((int)step_num == i) {
                this.transform.GetChild(i).gameObject.SetActive(true);
            } else {
                this.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    //单步动画表达结束
    public void OnStepFinish() {
        if (Cita_Game.runMode != RunMode.Tutorial) {
            return;
        }
        // Plays the result of the player's action as though the server had replied; unlisted steps
        // just move on.
        switch (step_num) {
            case GuideStep.STEP_1:
                Cita_Game.Instance().OnRecvSelectHeroRoleComplete(userid,8,false);
                break;
            case GuideStep.STEP_3:
                Cita_Game.Instance().panelSelectCoinOrCardAction.Dismiss();
                break;
            case GuideStep.STEP_6:
                // Reports the red-coin skill with a result of one coin.
                Cita_SkillData skillData = new Cita_SkillData((int)Cita_RoleSkill.GET_RED_COIN);
                Cita_SkillResult skillResult = new Cita_SkillResult();
                skillResult.coin = 1;
                Cita_Game.Instance().OnRecvPlayerActionUseSkill(userid, skillData, skillResult);
                break;
            case GuideStep.STEP_10:
                Cita_SkillData destroySkillData = new Cita_SkillData((int)Cita_RoleSkill.DESTROY_BUILDCARD);
                // Targets card 1 in player 1's buildings, with a result of zero coins.
                destroySkillData.targetUserid = playerList[1].userid;
                destroySkillData.destroyCardid = 1;
                Cita_SkillResult destroySkillResult = new Cita_SkillResult();
                destroySkillResult.coin = 0;
                Cita_Game.Instance().OnRecvPlayerActionUseSkill(userid, destroySkillData, destroySkillResult);
                break;
            default:
                break;
        }

        // Hides the finished step's overlay; needs a child at index step_num.
        this.transform.GetChild((int)step_num).gameObject.SetActive(false);
        // The counter advances only when this coroutine ends, so the next step appears after its
        // wait.
        StartCoroutine(AnimStart());
    }

    //---------------动画--------------------------------------------
    private IEnumerator AnimStart() {
        switch (step_num) {
            case GuideStep.STEP_0:
                // Seeds players here so every later step can index playerList 0 to 4; the
                // 10-second wait follows.
                InitPanelPlayerInfo();
                yield return new WaitForSeconds(10.0f);
                break;
            case GuideStep.STEP_1:
                // After one second, closes the hero panel and gives all five seats preset
                // buildings and scores; seats 1 to 4 also get heroes. Seat 2 ends with seven
                // buildings, the count the scoring uses for finishing.
                yield return new WaitForSeconds(1.0f);
                Cita_Game.Instance().panelSelectedHero.Dismiss();
                //玩家1
                List<int> card1 = new List<int>() { 2, 1, 9, 15, 25 , 28 };
                playerList[0].buildCards.AddRange(card1);
                playerList[0].score = 20;
                //玩家2
                List<int> card2 = new List<int>() { 1, 5, 8, 20};
                playerList[1].buildCards.AddRange(card2);
                playerList[1].score = 10;
                playerList[1].ResetHeroInfo(1,true);
                //玩家3
                List<int> card3 = new List<int> { 5, 12, 4, 7, 13,19 ,21};
                playerList[2].buildCards.AddRange(card3);
                playerList[2].score = 20;
                playerList[2].ResetHeroInfo(2, true);
                //玩家4
                List<int> card4 = new List<int> { 3, 9 ,15,22};
                playerList[3].buildCards.AddRange(card4);
                playerList[3].score = 14;
                playerList[3].ResetHeroInfo(4, true);
                //玩家5
                List<int> card5 = new List<int> { 4, 10, 15, 18 , 2};
                playerList[4].buildCards.AddRange(card5);
                playerList[4].score = 16;
                playerList[4].ResetHeroInfo(5, true);
                break;
            case GuideStep.STEP_3:
                //模拟服务器的返回
                Cita_Game.Instance().OnRecvPlayerActionPickCoin(userid);
                yield return new WaitForSeconds(1.0f);
                break;
            case GuideStep.STEP_5:
                //模拟服务器的返回
                Cita_Game.Instance().OnRecvPlayerActionBuildCard(userid, 7);
                yield return new WaitForSeconds(3.0f);
                break;
            case GuideStep.STEP_6:
                yield return new WaitForSeconds(1.0f);
                break;
            case GuideStep.STEP_7:
                playerList[0].skill[((int)Cita_RoleSkill.DESTROY_BUILDCARD).ToString()] = true;
                // Disables skill clicks and switches the panels to destroy-target highlighting so
                // the player picks a target.
                Cita_Game.Instance().GetPanelPlayerByUserid(userid).SetSkillClickEnable(false);
                Cita_Game.Instance().SetPanelPlayerHight(true, Cita_ClickPanelType.Type_DestroyCard);
                break;
            case GuideStep.STEP_9:
                    // Clears the target highlighting.
                    Cita_Game.Instance().SetPanelPlayerHight(false, Cita_ClickPanelType.None);
                break;
            case GuideStep.STEP_10:
                yield return new WaitForSeconds(2.0f);
                break;
            case GuideStep.STEP_11:
                Cita_Game.Instance().panelPlayerAction.Dismiss();
                yield return new WaitForSeconds(1.0f);
                break;
            case GuideStep.STEP_12:
                yield return new WaitForSeconds(1.0f);
                break;
            default:
                break;
        }
        // STEP_4 advances without refreshing the player panels; every other step refreshes them
        // first.
        if (step_num != GuideStep.STEP_4) {
            UpdatePlayerInfo();
        }
        // The only place step_num changes; calling GoToStep here closes the step loop.
        step_num++;
        GoToStep();
    }

    //用来每一步更新歌面板
    private void UpdatePlayerInfo() {
        // Refreshes hero role and info on each player's panel; players with no panel found are
        // skipped.
        for (int i = 0; i < playerList.Count; i++) {
            Cita_PanelPlayer panelPlayer = Cita_Game.Instance().GetPanelPlayerByUserid(playerList[i].userid);
            if (panelPlayer != null) {
                panelPlayer.UpdateHeroRole();
                panelPlayer.UpdatePlayerInfo();
            }
        }
    }

    //获取信息结算的数据
    public List<Cita_GameOverPlayerResult> GetGameOverData() {
        // One result per player with zero rewards and the win flag set for all, sorted by total
        // score, highest first. List.Sort is not stable, so tied players may come out in any
        // order.
        List<Cita_GameOverPlayerResult> gameOverData = new List<Cita_GameOverPlayerResult>();
        for (int i = 0; i < playerList.Count; i++) {
            Cita_GameOverPlayerResult item = new Cita_GameOverPlayerResult();
            //金币
            item.addExp = 0;
            item.addGold = 0;
            //排名积分
            item.addStanding = 0;

            item.playerId = playerList[i].userid;
            item.nickname = playerList[i].nickName;
            item.avatarUrl = playerList[i].iconUrl;

            item.scoreSet = CalulatePlayerScore(playerList[i]);
            item.iswin = 1;

            gameOverData.Add(item);
        }
        gameOverData.Sort((a, b) => {
            return b.scoreSet.totalScore.CompareTo(a.scoreSet.totalScore);
        });
        return gameOverData;
    }

    /// <summary>
    /// 计算玩家的游戏分数
    /// </summary>
    /// <param name="playerData">玩家数据</param>
    /// <returns>计算后的分数集</returns>
    public Cita_GameOverPlayerResult.ScoreSet CalulatePlayerScore(Cita_PlayerData playerData) {
        // A null player gets the fresh score set untouched; otherwise five parts are summed into
        // totalScore.
        Cita_GameOverPlayerResult.ScoreSet scoreSet = new Cita_GameOverPlayerResult.ScoreSet();
        if (playerData != null) {
            //建造分
            foreach (int cardid in playerData.buildCards) {
                Cita_CardData card = Cita_CardHelper.Instance().GetCardDataByID(cardid);
                scoreSet.buildScore += card.cost;
            }

            //5种类型建筑
            List<int> buildType = new List<int>();
            int typeNum = 0;
            foreach (int cardid in playerData.buildCards) {
                Cita_CardData card = Cita_CardHelper.Instance().GetCardDataByID(cardid);
                if (card.ID == 18) {
                    typeNum++;
                    continue;
                }
                if (!buildType.Contains(card.type)) {
                    buildType.Add(card.type);
                }
            }
            if (buildType.Count + typeNum >= 5) {
                scoreSet.fiveTypeScore += 3;
            }
            //第一个完成
            if (playerData.userid == playerList[2].userid) {
                scoreSet.firstFinishScore += 4;
            }
            //完成
            if (playerData.buildCards.Count >= 7 && playerData.userid != playerList[2].userid) {
                scoreSet.otherFinishScore += 2;
            }
            //特殊建筑
            //模块-18号不同颜色
            //池塘20
            if (playerData.buildCards.Contains(20) && playerData.heroid == 4) {
                scoreSet.specialScore += 5;
            }
            //宝石鉴定身21
            if (playerData.buildCards.Contains(21)) {
                foreach (int cardid in playerData.buildCards) {
                    Cita_CardData card = Cita_CardHelper.Instance().GetCardDataByID(cardid);
                    if (card.type == 4) {
                        scoreSet.specialScore += 1;
                    }
                }
            }
            //圣坛24(建筑物一半钱)
            if (playerData.buildCards.Contains(24)) {
                scoreSet.specialScore += playerData.coin;
            }
            //图书馆26
            if (playerData.buildCards.Contains(26)) {
                scoreSet.specialScore += playerData.cards.Count;
            }
            //学院29
            if (playerData.buildCards.Contains(29)) {
                scoreSet.specialScore += 2;
            }
            scoreSet.totalScore = scoreSet.buildScore + scoreSet.fiveTypeScore + scoreSet.firstFinishScore
                                        + scoreSet.otherFinishScore + scoreSet.specialScore;
        }

        return scoreSet;
    }

}
