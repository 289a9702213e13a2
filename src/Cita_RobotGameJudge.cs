/*
 * Runs an offline match against computer players by acting as the referee. It owns the table and
 * every player's data, applies each reported move to that data, and relays the outcome to
 * Cita_Game and to the Cita_Robot instances. InitGame deals the table and players; after that, a
 * chain of Unity Invoke calls drives the phases. Heroes are picked seat by seat starting from the
 * crown holder, then heroes act in ascending id order, and when everyone has finished, either a
 * new round starts or the game is scored. Moves arrive through Cita_SendMessageToRobotJudge and
 * results leave through Cita_SendMessageToRobotPlayer, both lazy singletons wired up in InitGame.
 * completePlayerNum, nowActionPlayerID and nowActionHeroID are shared by both phases and decide
 * whose turn follows, so each phase resets them when it ends.
 */
using UnityEngine;


using System.Collections.Generic;



public class Cita_RobotGameJudge: MonoBehaviour
{

    /// <summary>
    /// Cached by Instance; stays null until a GameObject named RobotGameJudge exists in the scene.
    /// </summary>
    static Cita_RobotGameJudge instance;

    /// <summary>
    /// Heroes are numbered 1 to HERO_NUM; the hero deal and GetNextActionHeroid loop over that
    /// range, and HERO_NUM / 2, i.e. 4, is the hero that InitTableHeroRolesByNum never lays face
    /// up.
    /// </summary>
    private const int HERO_NUM = 8;



    /// <summary>
    /// Set by InitGame. Each phase ends when completePlayerNum reaches this value, and the number
    /// of face-up heroes depends on it.
    /// </summary>
    private int totalPlayerNum = 2; //玩家总数

    /// <summary>
    /// Holds a userid, set when a player starts picking or a hero starts acting. -1 means the phase
    /// has not begun, which makes GetNextSelectHeroUserid start from the crown holder.
    /// </summary>
    private int nowActionPlayerID = -1; //当前行动玩家ID(非英雄ID)

    /// <summary>
    /// -1 before the action phase, so GetNextActionHeroid then returns the first hero id that isn't
    /// face up.
    /// </summary>
    private int nowActionHeroID = -1; //当前行动英雄ID

    /// <summary>
    /// Set to whoever holds hero 4; that player picks first next round and is the only one who can
    /// score the card-20 bonus. While -1, seat 0 is taken and recorded here.
    /// </summary>
    private int currentCrownPlayerID = -1; //拿了皇冠的玩家ID

    /// <summary>
    /// The first player whose turn ends with at least seven buildings; set once only, and worth 4
    /// points at scoring instead of 2.
    /// </summary>
    private int firstFinishPlayerID = -1; //第一个完成的玩家ID



    private int roundNum = 1; //回合数

    private Cita_TableData tableData; //桌子数据

    private List<Cita_PlayerData> playerDataList; //玩家数据列表

    private List<Cita_Robot> robotList; //电脑玩家列表

    /// <summary>
    /// Shared by both phases: counts players who have finished picking or acting, and is reset to 0
    /// when a phase ends. A kill also raises it.
    /// </summary>
    private int completePlayerNum = 0; //当前阶段回合结束的玩家数量

    /// <summary>
    /// Built by GetGameOverPlayerScores and sorted best first before the game-over message sends
    /// it.
    /// </summary>
    private List<Cita_GameOverPlayerResult> playerResultList; //游戏结束玩家结果列表



    /// <summary>
    /// The two cards offered by the latest pick-card request, kept until
    /// OnRecvPlayerActionPickCardComplete discards the one not taken; a new request overwrites it.
    /// </summary>
    private List<int> forPickCardList;//抽卡的三张卡



    public static Cita_RobotGameJudge Instance()
    {

        // Looks the object up by name only while nothing is cached; returns null when no such
        // object exists, and later calls reuse the cached component.
        if (instance == null && GameObject.Find("RobotGameJudge") != null)

        {

            instance = GameObject.Find("RobotGameJudge").GetComponent<Cita_RobotGameJudge>();

        }

        return instance;

    }



    /// <summary>
    /// maxnum is the seat count including the local player at seat 0. The order matters: cards are
    /// initialised before the free pile is filled, the table exists before heroes and hands are
    /// dealt, and the relays are wired before OnRecvInitGameInfo sends anything.
    /// </summary>
    public void InitGame(int maxnum)

    {

        this.totalPlayerNum = maxnum;



        Cita_CardHelper.Instance().InitCards();



        tableData = new Cita_TableData();



        tableData.freeCards = Cita_CardHelper.Instance().InitGameFreeCardids(); //场上牌池子数据初始化

        tableData.abandonCards.Clear(); //场上弃牌堆数据初始化



        InitTableHeroData(); //场上英雄数据初始化

        InitGamePlayerDatas(); //玩家数据初始化



        // Clears turn state so the first selection starts from seat 0 with no crown holder and
        // nobody finished.
        completePlayerNum = 0;

        nowActionPlayerID = -1;

        nowActionHeroID = -1;

        currentCrownPlayerID = -1;

        firstFinishPlayerID = -1;



        roundNum = 1;



        //消息传递初始化

        Cita_SendMessageToRobotJudge.Instance().Init(this);

        // robotList is only filled by InitGamePlayerDatas above, so this call must stay after it.
        Cita_SendMessageToRobotPlayer.Instance().Init(robotList);



        //开始游戏相关消息处理

        OnRecvInitGameInfo(playerDataList, tableData);

    }



    //新的回合

    public void InitNewRound()

    {

        //一乱弃七张牌 初始化

        InitTableHeroData();



        //玩家信息刷新

        if (playerDataList != null)

        {

            for (int i = 0; i < playerDataList.Count; i++)

            {

                // Every player is given hero 0 and false before the new selection; the crown
                // holder and first finisher carry over between rounds.
                playerDataList[i].ResetHeroInfo(0, false);

            }

        }



        //数据初始化

        completePlayerNum = 0;

        // Back to -1 so the next selection starts at the crown holder and the next action phase at
        // the first hero.
        nowActionPlayerID = -1;

        nowActionHeroID = -1;



        roundNum++;

    }



    /// <summary>
    /// Redeals the hero roles for totalPlayerNum and clears last round's kill and steal targets; -1
    /// matches no hero, so nobody is skipped or robbed until a skill sets them again.
    /// </summary>
    public void InitTableHeroData()

    {

        InitTableHeroRolesByNum(totalPlayerNum);



        tableData.killheroId = -1;

        tableData.stealheroId = -1;

    }



    //根据玩家数量创建英雄牌要用到的相关数据

    public void InitTableHeroRolesByNum(int playerNum)

    {

        // All four lists are rebuilt from scratch, so any picks already recorded are lost.
        tableData.hideHeroRoles.Clear();

        tableData.showHeroRoles.Clear();

        tableData.selectedHeroRoles.Clear();

        tableData.heroRoles.Clear();



        // One hero always goes face down first; unlike the face-up ones it may be hero 4.
        tableData.hideHeroRoles.Add(Cita_Tools.Random(1, 9));



        int randomHeroid = 0;

        // Only 4 and 5 players get face-up heroes, two and one respectively; any other count lays
        // none, leaving seven heroes for the draft.
        switch (playerNum)

        {

            case 4:

                for (int i = 0; i < 2; i++)

                {

                    randomHeroid = Cita_Tools.Random(1, 9);

                    // Redraws until the hero is neither already laid out nor HERO_NUM / 2, so hero
                    // 4 is never shown face up.
                    while (tableData.hideHeroRoles.Contains(randomHeroid) ||

                        tableData.showHeroRoles.Contains(randomHeroid) ||

                        randomHeroid == Cita_RobotGameJudge.HERO_NUM / 2)

                    {

                        randomHeroid = Cita_Tools.Random(1, 9);

                    }

                    tableData.showHeroRoles.Add(randomHeroid);

                }

                break;

            case 5:

                randomHeroid = Cita_Tools.Random(1, 9);

                while (tableData.hideHeroRoles.Contains(randomHeroid) ||

                    randomHeroid == Cita_RobotGameJudge.HERO_NUM / 2)

                {

                    randomHeroid = Cita_Tools.Random(1, 9);

                }

                tableData.showHeroRoles.Add(randomHeroid);

                break;

        }



        // Whatever is neither hidden nor shown is open for picking: with 4 players, hidden {7} and
        // shown {2,5}, heroRoles becomes {1,3,4,6,8}.
        for (int i = 1; i <= Cita_RobotGameJudge.HERO_NUM; i++)

        {

            if (!tableData.hideHeroRoles.Contains(i) && !tableData.showHeroRoles.Contains(i))

            {

                tableData.heroRoles.Add(i);

            }

        }

    }



    /*

	 * 创建电脑玩家

	 */

    public void InitGamePlayerDatas()

    {

        // Fresh lists on each call; InitGame passes robotList to the relay only after this
        // returns.
        playerDataList = new List<Cita_PlayerData>();

        robotList = new List<Cita_Robot>();



        for (int i = 0; i < totalPlayerNum; i++)

        {

            Cita_PlayerData playerData = new Cita_PlayerData();



            // Seat 0 is the local user taken from NetManager; the rest are robots. Seat numbers
            // equal list positions, which GetNextSelectHeroUserid relies on when it wraps around.
            if (i == 0)

            {

                playerData.userid = NetManager.Instance().userData.userid;

                playerData.nickName = NetManager.Instance().userData.nickname;

                playerData.seatNum = i;

                playerData.skinUrlList = NetManager.Instance().userData.wearedUrlList;

            }

            else

            {

                // Robot ids are 100001 plus the seat, so seat 3 gets 100004.
                playerData.userid = 100001 + i;

                playerData.nickName = "机器人" + i + "号";

                playerData.seatNum = i;

                playerData.skinUrlList = new List<string>();

                playerData.skinUrlList.Add("http://assets.example/skin/base.png");

                //创建机器人

                Transform parent = GameObject.Find("Canvas").transform;

                // Each robot is a prefab instance placed under the object named Canvas, which must
                // exist in the scene.
                GameObject robotObj = GameObject.Instantiate(Cita_Game.Instance().resourceRoot.prefab_Cita_Robot);

                robotObj.transform.SetParent(parent);



                Cita_Robot robot = robotObj.GetComponent<Cita_Robot>();

                // The robot gets the live table and the very list being filled here, so it sees
                // players added after it and every later change the judge makes.
                robot.Init(tableData, playerDataList, playerData);



                robotList.Add(robot);

            }



            // Everyone starts with 2 coins and four cards drawn from the free pile, seat by seat.
            playerData.coin = 2;

            playerData.score = 0;



            playerData.cards.AddRange(GetRandomCardsFromTable(4));

            playerDataList.Add(playerData);



            playerData.ResetHeroInfo(0, false);

        }

    }



    /// <summary>
    /// Sends the opening state and schedules the first pick. The delay grows with the deal: 4
    /// players holding 4 cards each give 16 × 0.2 = 3.2 s, plus 3.6 s, plus 0.5 s for each of 3
    /// laid-out heroes, 8.3 s in all.
    /// </summary>
    public void OnRecvInitGameInfo(List<Cita_PlayerData> list, Cita_TableData tableData)

    {

        Debug.Log("#### 初始化游戏数据 ####");



        float time = 0;

        float intervalTime = 0.2f;

        foreach (Cita_PlayerData item in playerDataList)

        {

            time += (item.cards.Count * intervalTime);

        }

        Cita_SendMessageToRobotPlayer.Instance().SendInitGameInfo(playerDataList, tableData);

        // Invoke calls by method name, so renaming SendMessageDelay_SelectHeroRoleStart breaks the
        // schedule without a compile error.
        Invoke("SendMessageDelay_SelectHeroRoleStart", time + 3.6f + 0.5f * (tableData.hideHeroRoles.Count + tableData.showHeroRoles.Count));

    }



    //新一轮开始

    public void OnRecvInitNewRound(Cita_TableData tableData)

    {

        Cita_SendMessageToRobotPlayer.Instance().SendInitNewRound(tableData);

        // Waits 3.6 s per laid-out hero: 10.8 s with 4 players (1 hidden, 2 shown), 3.6 s with 7
        // players.
        Invoke("SendMessageDelay_SelectHeroRoleStart", 3.6f * (tableData.hideHeroRoles.Count + tableData.showHeroRoles.Count));

    }



    /*

	 * 1.3.2 [玩家]轮到玩家选择英雄身份

	 * 服务器通知客户端轮到玩家选择英雄身份

	 */

    public void OnRecvSelectHeroRoleStart(int userid, int timeout, bool isLast)

    {

        Debug.Log("#### 玩家(" + userid + ")开始选择英雄 ####");

        // Recorded so the following pick continues from the next seat.
        nowActionPlayerID = userid;

        // The userid must belong to a player, since the lookup returns null otherwise.
        nowActionHeroID = GetPlayerDataByUserid(userid).heroid;



        //7人必弃之一的英雄牌放回去

        if (playerDataList.Count == 7 && IsLastActionPlayer())

        {

            // With seven players no hero is face up, so seven heroes remain for seven players and
            // the last picker would have one left; returning the hidden hero gives that player two
            // to choose from.
            tableData.heroRoles.AddRange(tableData.hideHeroRoles);

            tableData.hideHeroRoles.Clear();

        }



        Cita_SendMessageToRobotPlayer.Instance().SendSelectHeroRoleStart(userid, timeout, isLast);

    }



    /*

	 * 1.3.3 [裁判]玩家选择英雄身份完成

	 * 客户端通知服务器玩家选择的英雄身份

	 */

    public void OnRecvSelectHeroRoleComplete(int userid, int heroid)

    {

        Debug.Log("#### 玩家(" + userid + ")选择英雄(" + heroid + ")完成 ####");



        Cita_PlayerData playerData = GetPlayerDataByUserid(userid);



        completePlayerNum++;

        // selectedHeroRoles decides whether a kill counts toward completePlayerNum and which roles
        // become hidden when picking ends.
        tableData.selectedHeroRoles.Add(heroid);



        playerData.ResetHeroInfo(heroid, false);



        // Not everyone has picked yet, so the next seat after nowActionPlayerID is asked 1.5 s
        // later.
        if (completePlayerNum != totalPlayerNum) //玩家没有全部选择完成

        {

            Cita_SendMessageToRobotPlayer.Instance().SendSelectHeroRoleComplete(userid, heroid, false);

            Invoke("SendMessageDelay_SelectHeroRoleStart", 1.5f);

        }

        else //全部选择完成

        {

            // Resetting the counter and hero id makes the action phase start from the first hero
            // with a fresh count.
            completePlayerNum = 0;

            nowActionPlayerID = -1;

            nowActionHeroID = -1;



            //将未被选择的英雄身份牌置入隐藏的英雄身份牌中

            foreach (int heroRoleid in tableData.heroRoles)

            {

                // Every hero left unpicked joins the hidden roles, including a hero that was
                // returned to the pool for seven players.
                if (!tableData.selectedHeroRoles.Contains(heroRoleid))

                {

                    tableData.hideHeroRoles.Add(heroRoleid);

                }

            }



            Cita_SendMessageToRobotPlayer.Instance().SendSelectHeroRoleComplete(userid, heroid, true);

            Invoke("SendMessageDelay_HeroActionStart", 1.5f);

        }

    }



    /*

	 * 1.3.4 [英雄]英雄发动能力

	 * 服务器通知客户端轮到的英雄发动能力

	 * timeout 发动能力倒计时

	 */

    public void OnRecvHeroActionStart(int heroid, int timeout)

    {

        Debug.Log("#### 英雄(" + heroid + ")开始执行动作 ####");



        // The crown passes to hero 4's owner as soon as that hero's turn starts, before the kill
        // check, so this happens even when hero 4 was killed.
        if (heroid == 4 && GetPlayerDataByHeroid(heroid) != null)

        {

            currentCrownPlayerID = GetPlayerDataByHeroid(heroid).userid;

        }



        // -1 when nobody picked this hero.
        nowActionPlayerID = GetPlayerDataByHeroid(heroid) != null ? GetPlayerDataByHeroid(heroid).userid : -1;

        nowActionHeroID = heroid;



        // Heroes nobody holds and the killed hero are announced and skipped after 1.5 s. Their
        // owner gains nothing, and completePlayerNum is not raised here.
        if (GetPlayerDataByHeroid(heroid) == null || heroid == tableData.killheroId)

        {

            Cita_SendMessageToRobotPlayer.Instance().SendPlayerActionStart(heroid, timeout);

            Invoke("SendMessageDelay_HeroActionStart", 1.5f);

            return;

        }



        Cita_PlayerData playerData = GetPlayerDataByHeroid(heroid);

        playerData.isHeroAppear = true;



        //计算偷取金币的数额

        if (heroid == tableData.stealheroId)

        {

            // At the start of the robbed hero's turn, hero 2's owner takes all of that player's
            // coins: 5 coins move over and 0 are left. The target is then cleared so the theft
            // happens once.
            Cita_PlayerData thiefPlayer = GetPlayerDataByHeroid(2);

            if (thiefPlayer != null && playerData != null)

            {

                thiefPlayer.coin += playerData.coin;

                playerData.coin = 0;

            }

            tableData.stealheroId = -1;

        }



        //计算商人额外获得金币

        if (heroid == 6)

        {

            // Hero 6's extra coin comes after any robbery, so a robbed hero 6 still starts its
            // turn with 1.
            playerData.coin += 1;

        }



        Cita_SendMessageToRobotPlayer.Instance().SendPlayerActionStart(heroid, timeout);

    }



    /*

	 * 1.3.5	[裁判]玩家发动能力结束

	 * 客户端告知服务器玩家能力相结束

	 */

    public void OnRecvHeroActionComplete(int userid, int heroid)

    {

        Debug.Log("#### 玩家(" + userid + ")-英雄(" + heroid + ")执行动作结束 ####");



        Cita_PlayerData playerData = GetPlayerDataByUserid(userid);



        // Shares its count with kills, so a killed player's turn has already been counted.
        completePlayerNum++;

        // Only the first player to reach seven buildings is recorded; later ones get the smaller
        // finish bonus at scoring.
        if (playerData != null && playerData.buildCards.Count >= 7 && firstFinishPlayerID == -1)

        {

            firstFinishPlayerID = playerData.userid;

        }



        // Turns remain, so the next hero id is tried 1 s later.
        if (completePlayerNum != totalPlayerNum)

        {

            Cita_SendMessageToRobotPlayer.Instance().SendPlayerActionComplete(userid, heroid);

            Invoke("SendMessageDelay_HeroActionStart", 1.0f);

        }

        else //一轮结束 -- 发送新一轮开始消息

        {

            //判断有没有特殊结束一轮的情况 若没有则开始新的一轮**

            bool isGameOver = false;

            // At round end the hero-4 holder gets the crown, and the game ends if anyone has seven
            // or more buildings; the scan stops at the first such player.
            foreach (Cita_PlayerData item in playerDataList)

            {

                if (item != null && item.heroid == 4)

                {

                    currentCrownPlayerID = item.userid;

                }

                if (item.buildCards.Count >= 7)

                {

                    isGameOver = true;

                    break;

                }

            }



            if (!isGameOver)

            {

                Cita_SendMessageToRobotPlayer.Instance().SendPlayerActionComplete(userid, heroid);

                completePlayerNum = 0;

                // InitNewRound resets the state now; 2 s later Invoke calls OnRecvInitNewRound,
                // which schedules the first pick.
                InitNewRound();

                Invoke("SendMessageDelay_InitNewRound", 2.0f);

            }

            else //游戏结束 同时告知游戏结果

            {

                Cita_SendMessageToRobotPlayer.Instance().SendPlayerActionComplete(userid, heroid);



                // Called to fill playerResultList, which SendGameOver then reads.
                GetGameOverPlayerScores();

                Cita_SendMessageToRobotPlayer.Instance().SendGameOver(playerResultList);

            }

        }

    }



    /*

	 * 1.3.6	[裁判]玩家拿2枚金币

	 * 客户端告知服务器该玩家拿2枚金币

	 */

    public void OnRecvPlayerActionPickCoin(int userid)

    {

        Debug.Log("#### 玩家(" + userid + ")拿2枚金币 ####");

        // Adds 2 coins and uses up one pick; the userid must exist, since the lookup returns null
        // otherwise.
        GetPlayerDataByUserid(userid).coin += 2;

        GetPlayerDataByUserid(userid).pickNum--;

        Cita_SendMessageToRobotPlayer.Instance().SendPlayerActionPickCoin(userid);

    }



    /*

	 * 1.3.7	[裁判]玩家拿1张卡牌(抽卡)

	 * 客户端告知服务器该玩家拿1张卡牌

	 */

    public void OnRecvPlayerActionPickCardAskfor(int userid)

    {

        Debug.Log("#### 玩家(" + userid + ")请求拿1张卡牌 ####");

        // Draws two cards, reshuffling discards in if needed; they stay in forPickCardList until
        // the completion message arrives.
        forPickCardList = GetRandomCardsFromTable(2);

        // Owning building 30 puts both offered cards straight into the hand. The later completion
        // step then adds and discards nothing.
        if (GetPlayerDataByUserid(userid).buildCards.Contains(30))

        {

            foreach (int item in forPickCardList)

            {

                GetPlayerDataByUserid(userid).cards.Add(item);

            }

        }

        // The pick is spent when the request is made, not when the card is chosen.
        GetPlayerDataByUserid(userid).pickNum--;

        Debug.Log("#### 玩家(" + userid + ")请求拿1张卡牌 #### 222 forPickCardList:" + forPickCardList.Count);

        Cita_SendMessageToRobotPlayer.Instance().SendPlayerActionPickCardAskfor(userid, forPickCardList);

    }



    /*

	 * 1.3.8 [裁判]抽卡完成

	 */

    public void OnRecvPlayerActionPickCardComplete(int userid, int cardid)

    {

        Debug.Log("#### 玩家(" + userid + ")拿卡牌(" + cardid + ")完成 ####");

        // With building 30 both offered cards went to the hand at the ask, so nothing is added or
        // discarded here.
        if (GetPlayerDataByUserid(userid).buildCards.Contains(30))

        {

            Cita_SendMessageToRobotPlayer.Instance().SendPlayerActionPickCardComplete(userid, cardid);

            return;

        }

        // The chosen card joins the hand; every offered card other than it goes to the discard
        // pile. Offered {12, 40} and chose 40: 12 is discarded.
        GetPlayerDataByUserid(userid).cards.Add(cardid);



        if (forPickCardList != null)

        {

            foreach (int item in forPickCardList)

            {

                if (item != cardid && tableData != null)

                {

                    tableData.abandonCards.Add(item);

                }

            }

        }

        Cita_SendMessageToRobotPlayer.Instance().SendPlayerActionPickCardComplete(userid, cardid);

    }



    /*

	 * 1.3.9	[裁判]玩家建造卡牌

	 * 客户端告知服务器玩家建造卡牌

	 */

    public void OnRecvPlayerActionBuildCard(int userid, int cardid)

    {

        Debug.Log("#### 玩家(" + userid + ")建造卡牌(" + cardid + ")完成 ####");



        Cita_CardData cardData = Cita_CardHelper.Instance().GetCardDataByID(cardid);

        Cita_PlayerData playerData = GetPlayerDataByUserid(userid);



        // Cards 22 and 25 register a card skill marked false, keyed by the enum value as a string;
        // OnRecvPlayerActionUseSkill sets it to true when it is used.
        switch (cardid)

        {

            case 22:

                playerData.cardSkill.Add(((int)Cita_Card.OBSERVATORY).ToString(), false);

                break;

            case 25:

                playerData.cardSkill.Add(((int)Cita_Card.EXPERIMENTLAB).ToString(), false);

                break;

        }



        //染坊只需花费(金币-1)个

        if (cardData.type == 4 && playerData.buildCards.Contains(23))

        {

            // A type-4 card costs one coin less once card 23 is built, so a cost of 3 pays 2; the
            // score still rises by the full cost.
            playerData.coin -= (cardData.cost - 1);

        }

        else

        {

            playerData.coin -= cardData.cost;

        }



        playerData.score += cardData.cost;

        // Moves the card from hand to buildings and takes one build from the turn's allowance.
        playerData.cards.Remove(cardid);

        playerData.buildCards.Add(cardid);

        playerData.buildNum--;



        Cita_SendMessageToRobotPlayer.Instance().SendPlayerActionBuildCard(userid, cardid);

    }



    /*

	 * 1.3.10 [裁判]玩家发动卡牌能力

	 * 客户端告知服务器玩家发动卡牌能力

	 */

    public void OnRecvPlayerActionUseSkill(int userid, Cita_SkillData skillData)

    {

        Debug.Log("#### 玩家(" + userid + ")使用技能(" + skillData.skillid + ") ####");



        Cita_PlayerData playerData = GetPlayerDataByUserid(userid);



        // Filled only by skills whose drawn cards or coin change the receivers need to show;
        // otherwise sent with default values.
        Cita_SkillResult skillResult = new Cita_SkillResult();



        switch (skillData.skillid)

        {

            case (int)Cita_RoleSkill.KILL:

                {

                    // Marks the hero to be skipped when its turn comes. If a player picked that
                    // hero, their turn is counted now, because the skip in OnRecvHeroActionStart
                    // does not count it.
                    tableData.killheroId = skillData.targetHeroid;

                    if (tableData.selectedHeroRoles.Contains(skillData.targetHeroid))

                    {

                        completePlayerNum++;

                    }

                }

                break;



            case (int)Cita_RoleSkill.STEAL:

                {

                    // Takes effect when the target hero's turn starts, in OnRecvHeroActionStart.
                    tableData.stealheroId = skillData.targetHeroid;

                }

                break;



            case (int)Cita_RoleSkill.EXCHANGE_CARD:

                {

                    //当前玩家卡牌集合

                    List<int> myCards = playerData.cards;

                    List<int> exCards = skillData.cards;

                    // Discards first, then draws as many cards as were given up, so if the free
                    // pile runs dry the cards just discarded can come straight back; giving up 3
                    // draws 3.
                    foreach (int cardid in exCards)

                    {

                        myCards.Remove(cardid);

                        tableData.abandonCards.Add(cardid);

                    }

                    List<int> drawnCards = GetRandomCardsFromTable(exCards.Count);

                    myCards.AddRange(drawnCards);



                    skillResult.cards = drawnCards;

                }

                break;



            case (int)Cita_RoleSkill.EXCHANGE_PLAYER:

                {

                    int targetuserid = skillData.targetUserid;

                    //当前玩家卡牌集合

                    List<int> myCards = playerData.cards;

                    List<int> targetCards = GetPlayerDataByUserid(targetuserid).cards;



                    // Swaps the two hand lists by reference; the target user must exist.
                    playerData.cards = targetCards;

                    GetPlayerDataByUserid(targetuserid).cards = myCards;

                }

                break;



            case (int)Cita_RoleSkill.GET_RED_COIN:

                {

                    // One coin per built card of type 2, plus one if card 28 is built, because
                    // GetBuildCardNumByCardType adds that for every type; the green, third and
                    // purple cases work the same with types 0, 3 and 1.
                    skillResult.coin = GetBuildCardNumByCardType(playerData, 2);

                    playerData.coin += skillResult.coin;

                }

                break;



            case (int)Cita_RoleSkill.GET_YELLOW_COIN:

                {

                }

                break;



            case (int)Cita_RoleSkill.GET_GREEN_COIN:

                {

                    skillResult.coin = GetBuildCardNumByCardType(playerData, 0);

                    playerData.coin += skillResult.coin;

                }

                break;



            case (int)Cita_RoleSkill.GET_SHIT_COIN:

                {

                    skillResult.coin = GetBuildCardNumByCardType(playerData, 3);

                    playerData.coin += skillResult.coin;

                }

                break;



            case (int)Cita_RoleSkill.GET_ANY_COIN:

                {

                    // A flat single coin, whatever is built.
                    playerData.coin++;

                }

                break;



            case (int)Cita_RoleSkill.GET_2_CARDS:

                {

                    List<int> drawnCards = GetRandomCardsFromTable(2);

                    playerData.cards.AddRange(drawnCards);



                    skillResult.cards = drawnCards;

                }

                break;



            case (int)Cita_RoleSkill.GET_RAREST_COIN:

                {

                }

                break;



            case (int)Cita_RoleSkill.GET_PURPLE_COIN:

                {

                    skillResult.coin = GetBuildCardNumByCardType(playerData, 1);

                    playerData.coin += skillResult.coin;

                }

                break;



            case (int)Cita_RoleSkill.DESTROY_BUILDCARD:

                {

                    // The target loses the building and its cost in score, while the actor pays
                    // cost minus 1, so a cost-3 building costs 2 coins to destroy; the card goes
                    // to the discard pile.
                    GetPlayerDataByUserid(skillData.targetUserid).buildCards.Remove(skillData.destroyCardid);

                    GetPlayerDataByUserid(skillData.targetUserid).score -= Cita_CardHelper.Instance().GetCardDataByID(skillData.destroyCardid).cost;

                    playerData.coin -= Cita_CardHelper.Instance().GetCardDataByID(skillData.destroyCardid).cost - 1;

                    tableData.abandonCards.Add(skillData.destroyCardid);

                }

                break;



            #region 卡牌技能

            case (int)Cita_Card.OBSERVATORY: //可选技能：支付2枚金币，从牌堆中取出3张牌 --- 点击卡牌发动技能

                {

                    // The flag is set only if the card was registered when built; the effect below
                    // applies either way.
                    if (playerData.cardSkill.ContainsKey(((int)Cita_Card.OBSERVATORY).ToString()))

                    {

                        playerData.cardSkill[((int)Cita_Card.OBSERVATORY).ToString()] = true;

                    }



                    // Pays 2 and draws 3; skillResult carries -2 so the receivers can show the
                    // change.
                    playerData.coin -= 2;



                    List<int> drawnCards = GetRandomCardsFromTable(3);

                    playerData.cards.AddRange(drawnCards);



                    skillResult.cards = drawnCards;

                    skillResult.coin = -2;

                }

                break;



            case (int)Cita_Card.EXPERIMENTLAB: //可选技能：舍弃卡牌，获得2枚金币 --- 点击卡牌发动技能

                {

                    if (playerData.cardSkill.ContainsKey(((int)Cita_Card.EXPERIMENTLAB).ToString()))

                    {

                        playerData.cardSkill[((int)Cita_Card.EXPERIMENTLAB).ToString()] = true;

                    }



                    // Every listed card leaves the hand for the discard pile, and 2 coins are
                    // gained however many cards were listed.
                    foreach (int abandonCardid in skillData.abandonCards)

                    {

                        playerData.cards.Remove(abandonCardid);

                        tableData.abandonCards.Add(abandonCardid);

                    }



                    playerData.coin += 2;



                    skillResult.coin = 2;

                }

                break;

            #endregion

        }



        // Skills tracked in playerData.skill are marked used, keyed by skill id as a string; ids
        // not already in the dictionary are left alone.
        if (playerData.skill.ContainsKey(skillData.skillid.ToString()) && playerData.skill[skillData.skillid.ToString()] == false)

        {

            playerData.skill[skillData.skillid.ToString()] = true;

        }



        Cita_SendMessageToRobotPlayer.Instance().SendPlayerActionUseSkill(userid, skillData, skillResult);

    }



    /*

	 * 1.3.11 [裁判]游戏结束

	 * 客户端告知服务器游戏结束

	 */

    public void OnGameOver()

    {

        Debug.Log("#### 收到游戏结束消息 ####");



        GameDestroy();

    }



    //初始化新的一轮 延时发消息

    public void SendMessageDelay_InitNewRound()

    {

        OnRecvInitNewRound(tableData);

    }



    //延时发送消息相结

    //开始选择英雄

    public void SendMessageDelay_SelectHeroRoleStart()

    {

        Debug.Log("#### 延时发消息 - 选择英雄开始 #### 111 nowActionPlayerID:" + nowActionPlayerID);

        // Does nothing if no next player is found. isLast is worked out before
        // OnRecvSelectHeroRoleStart, from how many players have already picked.
        if (GetNextSelectHeroUserid(nowActionPlayerID) != null)

        {

            Debug.Log("#### 延时发消息 - 选择英雄开始 #### 222");

            int userid = GetNextSelectHeroUserid(nowActionPlayerID).userid;

            int timeout = GetPlayerActionTimeout(userid);

            bool isLast = IsLastActionPlayer();

            OnRecvSelectHeroRoleStart(userid, timeout, isLast);

        }

    }

    //发送者英雄行动消息开始

    public void SendMessageDelay_HeroActionStart()

    {

        // From -1 this gives the first hero not face up. That hero may have no owner, in which
        // case timeout stays 0 and OnRecvHeroActionStart skips it.
        int heroid = GetNextActionHeroid(nowActionHeroID);

        Cita_PlayerData playerData = GetPlayerDataByHeroid(heroid);



        int timeout = 0;

        if (playerData != null)

        {

            timeout = GetPlayerActionTimeout(playerData.userid);

        }

        OnRecvHeroActionStart(heroid, timeout);

    }



    /*

	 * 获取游戏结束玩家数据

	 */

    public List<Cita_PlayerScores> GetGameOverPlayerScores()

    {

        // Both lists get one entry per player in seat order: the returned list holds the total
        // score plus the hero id in score1, and playerResultList holds name, first skin and the
        // score breakdown.
        playerResultList = new List<Cita_GameOverPlayerResult>();

        List<Cita_PlayerScores> playerList = new List<Cita_PlayerScores>();



        foreach (Cita_PlayerData playerData in playerDataList)

        {

            Cita_GameOverPlayerResult.ScoreSet scoreSet = CalulatePlayerScore(playerData);



            Cita_PlayerScores playerScores = new Cita_PlayerScores();

            playerScores.playerId = playerData.userid;

            playerScores.score = scoreSet.totalScore;

            playerScores.score1 = playerData.heroid;

            playerList.Add(playerScores);



            Cita_GameOverPlayerResult gameOverResult = new Cita_GameOverPlayerResult();

            gameOverResult.playerId = playerData.userid;

            gameOverResult.nickname = playerData.nickName;

            if (playerData.skinUrlList != null && playerData.skinUrlList.Count > 0)

            {

                // Set only when the player has a skin; otherwise left at its default.
                gameOverResult.avatarUrl = playerData.skinUrlList[0];

            }

            gameOverResult.scoreSet = scoreSet;



            playerResultList.Add(gameOverResult);

        }



        // Higher total comes first; on a tie, the higher hero id from the last round wins, so 20
        // points with hero 7 beats 20 with hero 3. The returned playerList keeps seat order.
        playerResultList.Sort((x, y) =>

        {

            if ((-x.scoreSet.totalScore.CompareTo(y.scoreSet.totalScore)) != 0)

            {

                return (-x.scoreSet.totalScore.CompareTo(y.scoreSet.totalScore));

            }

            else

            {

                return (-x.scoreSet.lastHeroid.CompareTo(y.scoreSet.lastHeroid));

            }

        });



        return playerList;

    }

    //根据玩家计算分数

    public Cita_GameOverPlayerResult.ScoreSet CalulatePlayerScore(Cita_PlayerData playerData)

    {

        // A null player gives an all-default score set.
        Cita_GameOverPlayerResult.ScoreSet scoreSet = new Cita_GameOverPlayerResult.ScoreSet();

        if (playerData != null)

        {

            foreach (int item in playerData.buildCards)

            {

                Cita_CardData cd = Cita_CardHelper.Instance().GetCardDataByID(item);

                // The base score is the summed cost of all built cards.
                scoreSet.buildScore += cd.cost;

            }



            List<int> cardTypesOwned = new List<int>();

            int anyTypeCardNum = 0;

            foreach (int item in playerData.buildCards)

            {

                Cita_CardData cd = Cita_CardHelper.Instance().GetCardDataByID(item);

                // Each card 18 counts as one extra type instead of its own: types {0,1,2,3} plus
                // card 18 reach 5 and earn 3, while {0,1,2} plus card 18 reach only 4.
                if (cd.ID == 18)

                {

                    anyTypeCardNum += 1;

                    continue;

                }

                if (!cardTypesOwned.Contains(cd.type))

                {

                    cardTypesOwned.Add(cd.type);

                }

            }

            if (cardTypesOwned.Count + anyTypeCardNum >= 5)

            {

                scoreSet.fiveTypeScore += 3;

            }



            // The first finisher gets 4; any other player with seven or more buildings gets 2.
            if (playerData.userid == firstFinishPlayerID)

            {

                scoreSet.firstFinishScore += 4;

            }



            if (playerData.buildCards.Count >= 7 && playerData.userid != firstFinishPlayerID)

            {

                scoreSet.otherFinishScore += 2;

            }



            // Card 20 adds 5 only for the player who holds the crown when the game ends.
            if (playerData.buildCards.Contains(20) && playerData.userid == currentCrownPlayerID)

            {

                scoreSet.specialScore += 5;

            }

            if (playerData.buildCards.Contains(21))

            {

                // Card 21 adds one for each built card of type 4.
                foreach (int item in playerData.buildCards)

                {

                    Cita_CardData cd = Cita_CardHelper.Instance().GetCardDataByID(item);

                    if (cd.type == 4)

                    {

                        scoreSet.specialScore++;

                    }

                }

            }

            // Card 24 adds leftover coins, card 26 adds the hand size and card 29 adds a flat 2.
            if (playerData.buildCards.Contains(24))

            {

                scoreSet.specialScore += playerData.coin;

            }

            if (playerData.buildCards.Contains(26))

            {

                scoreSet.specialScore += playerData.cards.Count;

            }

            if (playerData.buildCards.Contains(29))

            {

                scoreSet.specialScore += 2;

            }



            scoreSet.totalScore = scoreSet.buildScore + scoreSet.fiveTypeScore + scoreSet.firstFinishScore + scoreSet.otherFinishScore + scoreSet.specialScore;

            // Kept as the tiebreaker used when results are sorted.
            scoreSet.lastHeroid = playerData.heroid;

        }



        return scoreSet;

    }



    //根据玩家ID获取玩家信息

    public Cita_PlayerData GetPlayerDataByUserid(int userid)

    {

        if (playerDataList != null)

        {

            // Linear scan returning the first match; null when nothing matches or the list does
            // not exist yet.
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



    //根据玩家英雄ID获取玩家信息

    public Cita_PlayerData GetPlayerDataByHeroid(int heroid)

    {

        if (playerDataList != null)

        {

            // First match by current hero; null means nobody picked this hero, which
            // OnRecvHeroActionStart treats as a skip.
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



    //当前玩家英雄ID,下一个按正常顺序出场的英雄ID

    public int GetNextActionHeroid(int heroid)

    {

        int next = 1;

        // Ids outside 1..HERO_NUM, such as -1, restart at 1.
        if (heroid >= 1 && heroid <= Cita_RobotGameJudge.HERO_NUM)

        {

            next = heroid + 1;

        }

        // Face-up heroes are never held, so they are stepped over: with shown {3,4} and current 2
        // the result is 5. The result can go past HERO_NUM.
        while (tableData != null && tableData.showHeroRoles != null && tableData.showHeroRoles.Contains(next))

        {

            next++;

        }



        return next;

    }



    //当前玩家ID,下一个要做出选择的英雄玩家

    public Cita_PlayerData GetNextSelectHeroUserid(int userid)

    {

        // With no current player, selection starts at the crown holder, or at seat 0 when nobody
        // holds the crown, and that player becomes the crown holder.
        if (userid == -1 && playerDataList != null && playerDataList.Count > 0)

        {

            foreach (Cita_PlayerData item in playerDataList)

            {

                if (currentCrownPlayerID == -1)

                {

                    if (item.seatNum == 0)

                    {

                        currentCrownPlayerID = item.userid;

                        return item;

                    }

                }

                else

                {

                    // Returns on the first pass of the loop.
                    return GetPlayerDataByUserid(currentCrownPlayerID);

                }

            }

        }



        int seatnum = GetPlayerDataByUserid(userid).seatNum;

        // Seats wrap around: with 4 players, seat 3 is followed by seat 0.
        int nextSeatNum = seatnum + 1;

        if (nextSeatNum >= playerDataList.Count)

        {

            nextSeatNum = 0;

        }

        foreach (Cita_PlayerData item in playerDataList)

        {

            if (item.seatNum == nextSeatNum)

            {

                return item;

            }

        }



        // Falls back to the same player if no seat matches.
        return GetPlayerDataByUserid(userid);

    }



    //获取某类玩家卡牌数量

    private int GetBuildCardNumByCardType(Cita_PlayerData playerData, int cardType)

    {

        int num = 0;

        // Counts built cards whose type equals cardType.
        foreach (int buildCardid in playerData.buildCards)

        {

            Cita_CardData cd = Cita_CardHelper.Instance().GetCardDataByID(buildCardid);

            if (cd.type == cardType)

            {

                num++;

            }

        }



        //添加兵工厂的紫卡类型卡牌数量

        if (playerData.buildCards.Contains(28))

        {

            // Card 28 adds one whatever cardType is asked for.
            num++;

        }



        return num;

    }



    //从场上牌池抽取卡牌

    public List<int> GetRandomCardsFromTable(int num)

    {

        List<int> cards = new List<int>();

        for (int i = 0; i < num; i++)

        {

            // Before each draw, an empty free pile takes in the whole discard pile.
            if (tableData.freeCards.Count == 0)

            {

                tableData.freeCards.AddRange(tableData.abandonCards);

                tableData.abandonCards.Clear();

            }

            int index = Cita_Tools.Random(0, tableData.freeCards.Count); //判断从池子抽牌，如果池子中cardid列表数量为0，则将弃牌堆洗入池子继续抽牌

            // Each drawn card leaves the free pile, so a card cannot be dealt twice until it has
            // been discarded again.
            cards.Add(tableData.freeCards[index]);

            tableData.freeCards.RemoveAt(index);

        }

        return cards;

    }



    //获取当前操作的玩家ID

    public int GetNowActionPlayerID()

    {

        return nowActionPlayerID;

    }



    //获取当前操作的英雄ID

    public int GetNowActionHeroID()

    {

        return nowActionHeroID;

    }



    //是否是最后一名行动的玩家

    public bool IsLastActionPlayer()

    {

        // True when exactly one player has yet to finish the current phase, e.g. 3 done out of 4.
        return (completePlayerNum + 1 == totalPlayerNum);

    }



    //动作超时的时间

    public static int ACTION_TIMEOUT = 45;



    //获取玩家动作超时的剩余时间

    public int GetPlayerActionTimeout(int userid)

    {

        // Every player gets the same ACTION_TIMEOUT seconds; userid is not consulted, and changing
        // the static field changes it for everyone.
        return ACTION_TIMEOUT;

    }



    public void GameDestroy()

    {

        // Only logs; nothing is reset here, so a new game has to go through InitGame.
        Debug.Log("GameJudgeDestroy游戏销毁");

    }

}



//将消息发送给裁判(中转角色)

class Cita_SendMessageToRobotJudge

{

    /// <summary>
    /// Created on the first Instance call and kept from then on. Init must run before any Send;
    /// until then every call is dropped because robotGameJudge is null.
    /// </summary>
    private static Cita_SendMessageToRobotJudge instance;

    private Cita_RobotGameJudge robotGameJudge;



    public static Cita_SendMessageToRobotJudge Instance()

    {

        if (instance == null)

        {

            instance = new Cita_SendMessageToRobotJudge();

        }

        return instance;

    }



    public void Init(Cita_RobotGameJudge robotGameJudge)

    {

        // Replaced by each InitGame, so moves always go to the latest judge.
        this.robotGameJudge = robotGameJudge;

    }



    /**

	 * 1.3.3 玩家选择英雄身份

	 */

    public void SendSelectHeroRoleComplete(int userid, int heroid)

    {

        if (robotGameJudge != null)

        {

            robotGameJudge.OnRecvSelectHeroRoleComplete(userid, heroid);

        }

    }



    /**

	 * 1.3.5 玩家发动英雄能力结束

	 */

    public void SendHeroActionComplete(int userid, int heroid)

    {

        if (robotGameJudge != null)

        {

            robotGameJudge.OnRecvHeroActionComplete(userid, heroid);

        }

    }



    /**

	 * 1.3.6 玩家拿2枚货币

	 */

    public void SendPlayerActionPickCoin(int userid)

    {

        if (robotGameJudge != null)

        {

            robotGameJudge.OnRecvPlayerActionPickCoin(userid);

        }

    }



    /**

	 * 1.3.7 玩家拿1张卡牌(抽卡)

	 */

    public void SendPlayerActionPickCardAskfor(int userid)

    {

        if (robotGameJudge != null)

        {

            robotGameJudge.OnRecvPlayerActionPickCardAskfor(userid);

        }

    }



    /**

	 * 1.3.8 抽卡完成

	 */

    public void SendPlayerActionPickCardComplete(int userid, int cardid)

    {

        if (robotGameJudge != null)

        {

            robotGameJudge.OnRecvPlayerActionPickCardComplete(userid, cardid);

        }

    }



    /**

	 * 1.3.9 玩家建造卡牌

	 */

    public void SendPlayerActionBuildCard(int userid, int cardid)

    {

        if (robotGameJudge != null)

        {

            robotGameJudge.OnRecvPlayerActionBuildCard(userid, cardid);

        }

    }



    /**

	 * 1.3.10 玩家发动卡牌能力

	 */

    public void SendPlayerActionUseSkill(int userid, Cita_SkillData skillData)

    {

        if (robotGameJudge != null)

        {

            robotGameJudge.OnRecvPlayerActionUseSkill(userid, skillData);

        }

    }

}



//将消息发送给电脑玩家(中转角色)

class Cita_SendMessageToRobotPlayer

{

    private static Cita_SendMessageToRobotPlayer instance;

    /// <summary>
    /// Set by InitGame; while null, robot broadcasts are skipped but Cita_Game is still told.
    /// </summary>
    private List<Cita_Robot> robotList;



    public static Cita_SendMessageToRobotPlayer Instance()

    {

        if (instance == null)

        {

            instance = new Cita_SendMessageToRobotPlayer();

        }

        return instance;

    }



    public void Init(List<Cita_Robot> robotList)

    {

        this.robotList = robotList;

    }



    /**

	 * 1.9.1 游戏开局数据

	 */

    public void SendInitGameInfo(List<Cita_PlayerData> playerList, Cita_TableData tableData)

    {

        // The opening data and the new-round table pass through Cita_Tools.Clone before Cita_Game
        // gets them; the other messages hand over their values and lists as they are.
        Cita_Game.Instance().OnRecvInitGameInfo(Cita_Tools.Clone(playerList), Cita_Tools.Clone(tableData));

    }



    /**

	 * 1.9.2 游戏初始化新一轮数据重置

	 */

    public void SendInitNewRound(Cita_TableData tableData)

    {

        Cita_Game.Instance().OnRecvInitNewRound(Cita_Tools.Clone(tableData));

    }



    /**

	 *  1.9.3 玩家开始选择英雄身份

	 */

    public void SendSelectHeroRoleStart(int userid, int timeout, bool isLast)

    {

        // Cita_Game hears first, then each robot in seat order. Robots are told only of pick
        // starts, turn starts and card offers, not of completions.
        Cita_Game.Instance().OnRecvSelectHeroRoleStart(userid, timeout, isLast);

        if (robotList != null)

        {

            foreach (Cita_Robot robot in robotList)

            {

                robot.OnRecvSelectHeroRoleStart(userid, timeout, isLast);

            }

        }

    }



    /**

	 * 1.9.4 玩家选择英雄身份完成

	 */

    public void SendSelectHeroRoleComplete(int userid, int heroid, bool isLast)

    {

        Cita_Game.Instance().OnRecvSelectHeroRoleComplete(userid, heroid, isLast);

    }



    /**

	 * 1.9.4 英雄开始发动能力

	 */

    public void SendPlayerActionStart(int heroid, int timeout)

    {

        Cita_Game.Instance().OnRecvPlayerActionStart(heroid, timeout);

        if (robotList != null)

        {

            foreach (Cita_Robot robot in robotList)

            {

                robot.OnRecvPlayerActionStart(heroid, timeout);

            }

        }

    }



    /**

	 * 1.9.4 玩家发动英雄能力结束

	 */

    public void SendPlayerActionComplete(int userid, int heroid)

    {

        Cita_Game.Instance().OnRecvPlayerActionComplete(userid, heroid);

    }



    /**

	 * 1.9.5 玩家拿2枚货币

	 */

    public void SendPlayerActionPickCoin(int userid)

    {

        Cita_Game.Instance().OnRecvPlayerActionPickCoin(userid);

    }



    /**

	 * 1.9.6 玩家拿1张卡牌(抽卡)

	 */

    public void SendPlayerActionPickCardAskfor(int userid, List<int> cards)

    {

        Cita_Game.Instance().OnRecvPlayerActionPickCardAskfor(userid, cards);

        if (robotList != null)

        {

            foreach (Cita_Robot robot in robotList)

            {

                // Every robot receives the offered cards, not only the one who asked.
                robot.OnRecvPlayerActionPickCardAskfor(userid, cards);

            }

        }

    }



    /**

	 * 1.9.7 抽卡完成

	 */

    public void SendPlayerActionPickCardComplete(int userid, int cardid)

    {

        Cita_Game.Instance().OnRecvPlayerActionPickCardComplete(userid, cardid);

    }



    /**

	 * 1.9.8 玩家建造卡牌

	 */

    public void SendPlayerActionBuildCard(int userid, int cardid)

    {

        Cita_Game.Instance().OnRecvPlayerActionBuildCard(userid, cardid);

    }



    /*

	 * 发动技能广播 卡牌:能力结果广播

	 */

    public void SendPlayerActionUseSkill(int userid, Cita_SkillData skillData, Cita_SkillResult skillResult)

    {

        Cita_Game.Instance().OnRecvPlayerActionUseSkill(userid, skillData, skillResult);

    }



    /**

	 * 1.9.9 游戏结束

	 */

    public void SendGameOver(List<Cita_GameOverPlayerResult> playerResultList)

    {

        Cita_Game.Instance().OnRecvGameOver(playerResultList);

    }

}



class Cita_TimeDelayer

{

    public delegate void MyCallback(object state);

    private System.Threading.Timer timer;

    private MyCallback callback;



    /// <summary>
    /// Holds one pending delay per instance: a new call replaces the callback and disposes the
    /// previous timer.
    /// </summary>
    public void DelayInvoke(MyCallback callback, float time)

    {

        this.callback = callback;

        if (timer != null)

        {

            timer.Dispose();

        }

        // Fires once after time seconds, so 1.5 means 1500 ms; the 100000 ms period is cut off
        // because the callback disposes the timer on the first firing. The callback runs on a
        // thread-pool thread, not on Unity's main thread.
        timer = new System.Threading.Timer(OnTimerCallback, null, (long)(time * 1000), 100000);

    }



    public void OnTimerCallback(object o)

    {

        if (timer != null)

        {

            timer.Dispose();

            timer = null;

        }

        // o is the timer state, which DelayInvoke passes as null.
        callback.Invoke(o);

    }

}
