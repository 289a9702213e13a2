/*
 * Keeps the signed-in player's client-side state in one UserData object, alongside plain data
 * classes for config, shop goods, rooms, members, rankings, records, chat, ads, pushes, bounties
 * and competitions. The UserData constructor creates its lists and nested objects and then calls
 * ResetData, which returns scalars to defaults and empties most lists in place. Most Update
 * methods upsert into a list by key: they replace the first match or else append. Each Get method
 * searches linearly and returns null, an empty string or -1 when nothing matches. Removing a room
 * member depends on the active Unity scene, and a separate sweep later drops members left flagged
 * offline.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using com.moblink.unity3d;

/// <summary>
/// Callers read and write the public fields directly; the methods below only search, upsert or flag
/// entries in the lists. Most lists are created once and later emptied with Clear rather than
/// replaced, so references to them held elsewhere stay bound to the same objects. The exceptions
/// are curRoomData, which UpdateRoomData replaces, and the ad list, which its setter replaces.
/// </summary>
public class UserData
{
    public string           nickname;                       // 昵称
    public int              userid;                         // 用户ID
    public string           title;
    public string           iconurl;                        // 头像地址
    public string           phonenum;
    public int              gold;                           // 金币
    public int              diamond;                        // 钻石
    public int              meili;                          // 魅力值
    public int              level;                          // 等级
    public int              exp;                            // 经验
    public int              roomCardNum;                    // 房卡数量
    public int              total_game_number;              // 对战次数
    public int              win_game_num;                   // 胜利次数
    public int              lose_game_num;                  // 失败次数
    public int              leave_game_num;                 // 逃跑次数
    public int              buyRecordDiamondCost;           // 已成交的记录钻石抽成统计
    public int              onListRecordDiamondCost;        // 上架的记录被购买后抽成的钻石统计
    public bool             bNewbieForGift;                 // 是否为首次领取新手礼包
    public bool             isvip;                          // 是否是vip
    public long             vipoverdate;                    // vip时间戳
    public int              integral;                       // 积分
    public string           promotioncode;                  // 邀请码
    public string           invitationcode;                 // 被邀请码
    /// <summary>
    /// Key that GetCurUserGameData matches against gamedataList; ResetData sets it back to 0.
    /// </summary>
    public int              gameid;                         // 当前选择的GameID
    public string           gameIcon;                       // 当前选择的Game图标
    public bool             bIsPlaying = false;             // 是否正在玩游戏
    public bool             bIsGameEnd = false;
    public bool             bIsGameOpen = false;
    /// <summary>
    /// ResetData refills this list with 18 empty strings, so reads or writes by index at positions
    /// 0 to 17 find an entry instead of going out of range.
    /// </summary>
    public List<string>     gameRuleUrlList;                // 游戏规则链接
    public List<LoadingTips>        gameTipsList;           //加载过渡小窗口小贴士信息
    public List<BountyInfos>        bountyInfoList;         //赏金信息
    /// <summary>
    /// Created once in the constructor and not touched by ResetData; RecommendRecordInfo.Reset is
    /// what empties it.
    /// </summary>
    public RecommendRecordInfo curRecommendRecordInfo;

    public GoodsData        roomCardData;                   // 房卡数据
    public List<string>     wearedUrlList;                  // 当前用户佩戴物品的endUrl
    public List<UserGameData> gamedataList;                 // 用户游戏信息列表
    public List<GoodsData>  shopGoods;                      // 商城物品列表
    public List<GoodsData>  myGoodsDataList;                // 用户已拥有物品列表

    /// <summary>
    /// Created in the constructor and replaced by reference in UpdateRoomData. ResetData only sets
    /// its roomid to -1 and leaves its other fields as they were.
    /// </summary>
    public RoomData         curRoomData;                    // 房间信息
    /// <summary>
    /// ResetData sets this to -1. It also sets callRoomMemberRealTime to -1 and
    /// callRoomMemberCoolDownTime to 0.
    /// </summary>
    public int              recoverSpeakUserID;             // 恢复发言的用户ID
    public float            callRoomMemberRealTime;         // 获取房间人员列表的实时时间
    public float            callRoomMemberCoolDownTime;     // 获取房间人员列表的冷却时间
    public List<RoomItemData>        roomItemDataList;      // 当前游戏房间信息列表
    /// <summary>
    /// Keyed by userid through UpdateRoomMemberData. Depending on the active scene, a member who
    /// leaves may stay in this list flagged offLine rather than being removed (see
    /// UpdateRoomMemberLeave).
    /// </summary>
    public List<RoomMemberData>      roomMemberDataList;    // 当前游戏房间成员信息列表
    public List<GiftItemData>        giftItemDataList;      // 礼品列表
    public List<ChargeInfoData>      chargeInfoDataList;    // 充值信息列表
    public List<VIPInfoData>         vipInfoDataList;       // VIP信息列表
    public List<RankItemData>        meiliRankItemDataList; // 魅力排行榜列表
    public List<RankItemData>        scoreRankItemDataList; // 积分排行榜列表
    public List<RankItemData>        battleInfoRankItemDataList;    // 总战局数排名.胜率排行榜信息
    public List<RecordItemData>      recordItemDataList;    // 推荐战绩列表
    public List<string>              replayNetMsgList;      // 进入回放后收到的网络消息
    public List<ChatItemData>        chatItemDataList;      // 聊天内容列表
    public List<ChatItemData>        loudspeakerItemDataList;   // 喇叭内容列表
    public List<AchievementItemData> achievementItemDataList;   // 成就列表
    public List<TitleItemData>       titleItemDataList;     // 头衔列表
    public List<RecommendRecord> recommendRecordList;       // 推荐战绩列表
    public bool             competitionMode;                // 是否是比赛模式
    public int              competitionGameID;              // 比赛游戏ID
    public List<CompetitionInfo> competitionInfoList;       // 比赛信息列表
    public List<CompetitionGroupInfo> competitionGroupInfoList; // 比赛组信息列表
    public CompetitionScores competitionScores;             // 比赛积分榜数据

    /// <summary>
    /// Each limit/count pair starts at 0 here, and ResetData zeroes all eight fields again.
    /// </summary>
    public int              adStonecountlimit = 0;          // 钻石广告观看次数上限
    public int              adStonecount = 0;               // 钻石广告已观看次数
    public int              adStandingscountlimit = 0;      // 排行限时广告观看次数上限
    public int              adStandingscount = 0;           // 排行限时广告已观看次数
    public int              adGoldcountlimit = 0;           // 每日金币广告观看次数上限
    public int              adGoldcount = 0;                // 每日金币广告已观看次数
    public int              adFreeGoldcountlimit = 0;       // 0钻免费领金币广告观看次数上限
    public int              adFreeGoldcount = 0;            // 0钻免费领金币广告已观看次数

    public bool             pushSetting;                    // 推送
    public bool             audioSwitcher;                  // 音效开关
    public bool             musicSwitcher;                  // 音乐开关
    public bool             rtmpSpeaking;                   // RTMP是否正在讲话中
    public int              recommendRecordValue;           // 推荐战绩未读数
    public int              friendMsgValue;                 // 好友未读消息数

    public List<GameItemData> encyclopediaList;             // 百科游戏列表
    /// <summary>
    /// Starts as an empty LitJson JsonData from the constructor. ResetData does not clear it, nor
    /// infoJsonData, nor the encyclopedia, fight, info, ad or search lists, so their contents
    /// survive a reset.
    /// </summary>
    public JsonData         encyclopediaJsonData;           // 百科数据
    public List<InfoItemData> infoList;                     // 资讯列表
    public JsonData         infoJsonData;                   // 资讯数据
    public List<GameItemData> fightList;                    // 斗智斗勇游戏列表

    /// <summary>
    /// Backing list for adList. The constructor creates it empty, so the getter returns a list
    /// rather than null before any assignment.
    /// </summary>
    private List<AdItemData> mAdList;                       // 广告位信息列表
    /// <summary>
    /// Assigning through this setter keeps the ads ordered and numbered, with adOrder running from
    /// 1 to Count in list order.
    /// </summary>
    public List<AdItemData> adList
    {
        get
        {
            return this.mAdList;
        }
        set
        {
            // Sorts the incoming list in place by its current adOrder values, so the caller's own
            // list object is reordered too. A null value throws here.
            value.Sort(SortAds);
            // Renumbers after sorting, which removes gaps and ties. For example, adOrder values 5,
            // 2, 9 sort to 2, 5, 9 and then become 1, 2, 3. Ads that share an adOrder may end in
            // either relative order, because List.Sort is not stable.
            for (int i = 0; i < value.Count; i++)
            {
                value[i].adOrder = i + 1;
            }
            // Stores the caller's list reference rather than a copy, so later changes to that list
            // show up here without renumbering.
            this.mAdList = value;
        }
    }

    public List<GameItemData> searchGameList;               // 搜索游戏结果列表
    public List<InfoItemData> searchInfoList;               // 搜索资讯结果列表
    public bool isGangSDKInit = false;                      // 是否已完成初始化SDK
    public GameItemData DescribeData;                       // 目前点击的游戏信息数据
    /// <summary>
    /// Ascending comparison on adOrder for the adList setter. It is static so that it can be passed
    /// to List.Sort as a Comparison delegate.
    /// </summary>
    public static int SortAds(AdItemData a,AdItemData b)
    {
        return a.adOrder.CompareTo(b.adOrder);
    }

    // 最近在线玩过的玩家列表
    public List<XPRecentOnlineUserBean> recentOnlineUsersList;
    public PushData         pushData;
    public bool             isGangToFriend = false; 
    /// <summary>
    /// ResetData sets this to null, so any scene data from MobLink held here is dropped on reset.
    /// </summary>
    public MobLinkScene     mobLinkScene;

    /// <summary>
    /// Every list and nested object must exist before ResetData runs. ResetData calls Clear on the
    /// lists, writes curRoomData.roomid and reaches into competitionScores, so calling it earlier
    /// would throw a NullReferenceException.
    /// </summary>
    public UserData()
    {
        curRoomData = new RoomData();
        curRecommendRecordInfo = new RecommendRecordInfo();

        //----------------------- UserShop start -----------------------
        //存储房卡对象
        roomCardData = new GoodsData();
        //存储佩戴物品的特效地址
        gameRuleUrlList = new List<string>();
        gameTipsList = new List<LoadingTips>();
        bountyInfoList = new List<BountyInfos>();
        wearedUrlList = new List<string>();
        //存储玩家玩过的游戏信息
        gamedataList = new List<UserGameData>();
        //存储商城物品列表
        shopGoods = new List<GoodsData>();
        //存储已拥有物品信息列表
        myGoodsDataList = new List<GoodsData>();
        //----------------------- UserShop end -----------------------

        //----------------------- UserRoom start -----------------------
        // 房间列表
        roomItemDataList = new List<RoomItemData>();
        // 房间内成员列表
        roomMemberDataList = new List<RoomMemberData>();
        // 礼物列表
        giftItemDataList = new List<GiftItemData>();
        // 充值信息列表
        chargeInfoDataList = new List<ChargeInfoData>();
        vipInfoDataList = new List<VIPInfoData>();
        // 魅力排行榜列表
        meiliRankItemDataList = new List<RankItemData>();
        // 积分排行榜列表
        scoreRankItemDataList = new List<RankItemData>();
        // 总战局数排名.胜率排行榜列表
        battleInfoRankItemDataList = new List<RankItemData>();
        // 推荐战绩列表
        recordItemDataList = new List<RecordItemData>();
        // 进入回放界面后接收到的网络消息列表
        replayNetMsgList = new List<string>();
        // 聊天内容列表
        chatItemDataList = new List<ChatItemData>();
        // 喇叭内容列表
        loudspeakerItemDataList = new List<ChatItemData>();
        // 成就列表
        achievementItemDataList = new List<AchievementItemData>();
        // 头衔列表
        titleItemDataList = new List<TitleItemData>();
        // 推荐战绩列表
        recommendRecordList = new List<RecommendRecord>();
        // 比赛数据列表
        competitionInfoList = new List<CompetitionInfo>();
        // 进入组位信息
        competitionGroupInfoList = new List<CompetitionGroupInfo>();
        // 比赛积分榜
        competitionScores = new CompetitionScores();
        //----------------------- UserRoom end -----------------------
        encyclopediaList = new List<GameItemData>();
        fightList = new List<GameItemData>();
        infoList = new List<InfoItemData>();
        encyclopediaJsonData = new JsonData();
        infoJsonData = new JsonData();
        mAdList = new List<AdItemData>();
        searchGameList = new List<GameItemData>();
        searchInfoList = new List<InfoItemData>();
        DescribeData = new GameItemData();
        recentOnlineUsersList = new List<XPRecentOnlineUserBean>();
        
        // Runs last, so the lists it clears already exist; this also gives a new instance the same
        // defaults as a reset one, such as userid -1 and gameRuleUrlList holding 18 empty entries.
        ResetData();
    }

    /// <summary>
    /// Returns the object to a signed-out state without creating new objects. Scalars go to
    /// defaults (userid -1, counters 0, strings empty), most lists are emptied in place,
    /// competition data goes through ResetCompetitionData, the rule list is refilled and
    /// mobLinkScene is cleared. Fields not named here keep their values, including vipoverdate,
    /// integral, the two codes, the settings flags, pushData, DescribeData, and the tips, bounty,
    /// encyclopedia, fight, info, ad, search and recent-user lists.
    /// </summary>
    public void ResetData()
    {
        //----------------------- User start -----------------------
        this.userid                 = -1;
        this.nickname               = string.Empty;
        this.iconurl                = string.Empty;
        this.phonenum               = string.Empty;
        this.title                  = string.Empty;
        this.gold                   = 0;
        this.diamond                = 0;
        this.meili                  = 0;
        this.level                  = 0;
        this.exp                    = 0;
        this.roomCardNum            = 0;
        this.isvip                  = false;
        this.bNewbieForGift         = false;

        this.total_game_number      = 0;
        this.win_game_num           = 0;
        this.lose_game_num          = 0;
        this.leave_game_num         = 0;

        this.buyRecordDiamondCost   = 0;
        this.onListRecordDiamondCost = 0;

        this.recommendRecordValue   = 0;
        this.friendMsgValue         = 0;
        //----------------------- User end -----------------------

        //----------------------- UserShop start -----------------------
        // 重置当前选择的游戏信息
        this.gamedataList.Clear();

        // 重置佩戴物品信息
        this.wearedUrlList.Clear();
        // 清空商城物品列表
        this.shopGoods.Clear();
        // 清空已拥有的物品列表
        this.myGoodsDataList.Clear();
        //----------------------- UserShop end -----------------------

        //----------------------- UserGame start -----------------------
        this.isGangSDKInit = false;
        this.isGangToFriend = false; 


        // 重置当前选择的游戏信息
        this.gameid                 = 0;
        // gameid was just set to 0, so GetCurUserGameData returns null from now on unless
        // gamedataList holds an entry whose gameid is 0.
        this.gameIcon               = string.Empty;
        this.bIsPlaying             = false;
        this.bIsGameEnd             = false;
        this.bIsGameOpen            = false;

        // 重置房间信息
        this.curRoomData.roomid     = -1;
        // curRoomData.roomid was set to -1 just above. The room object itself is kept, so its
        // title, host, port and other fields still hold the last room's values.
        this.recoverSpeakUserID     = -1;
        this.callRoomMemberRealTime = -1.0f;
        this.callRoomMemberCoolDownTime = 0.0f;

        // Zeroes both the limits and the counts, so each limit stays 0 until new values are
        // assigned.
        this.adStonecountlimit = 0;
        this.adStonecount = 0;
        this.adStandingscountlimit = 0;
        this.adStandingscount = 0;
        this.adGoldcountlimit = 0;
        this.adGoldcount = 0;
        this.adFreeGoldcountlimit = 0;
        this.adFreeGoldcount = 0;
        //----------------------- UserGame end -----------------------

        //----------------------- UserInfo start -----------------------
        // 清空物品信息
        this.wearedUrlList.Clear();
        // These four lists were already emptied in the shop section above, so these calls leave
        // them empty.
        this.gamedataList.Clear();
        this.shopGoods.Clear();
        this.myGoodsDataList.Clear();

        // 清空房间列表
        this.roomItemDataList.Clear();
        // 清空房间内成员列表
        this.roomMemberDataList.Clear();
        // 清空礼物列表
        this.giftItemDataList.Clear();
        // 清空充值信息列表
        this.chargeInfoDataList.Clear();
        this.vipInfoDataList.Clear();
        // 清空魅力排行榜列表
        this.meiliRankItemDataList.Clear();
        // 清空积分排行榜列表
        this.scoreRankItemDataList.Clear();
        // 清空总战局数排名.胜率排行榜列表
        this.battleInfoRankItemDataList.Clear();
        // 清空推荐战绩列表
        this.recordItemDataList.Clear();
        // 清空进入回放界面后接收到的网络消息列表
        this.replayNetMsgList.Clear();
        // 清空聊天内容列表
        this.chatItemDataList.Clear();
        // 清空喇叭内容列表
        this.loudspeakerItemDataList.Clear();
        // 清空成就列表
        this.achievementItemDataList.Clear();
        // 清空头衔列表
        this.titleItemDataList.Clear();
        // 清空推荐战绩列表
        this.recommendRecordList.Clear();
        // 比赛数据重置
        this.ResetCompetitionData();
        // 清空游戏规则列表
        this.gameRuleUrlList.Clear();
        // The Clear above comes first, so each reset leaves exactly 18 empty strings rather than
        // adding 18 more to the previous contents.
        for (int i = 0; i < 18; i++)
        {
            this.gameRuleUrlList.Add(string.Empty);
        }
        // 清空MobLink携带的游戏信息
        mobLinkScene = null;
        //----------------------- UserInfo end -----------------------
    }

    /// <summary>
    /// Leaves competition mode, sets the game id to 0 and empties the competition info, group and
    /// score collections in place. It needs competitionScores and its raceScoreList to be non-null.
    /// Because it is public, it can also be called on its own to leave a competition without
    /// resetting the rest of the user data.
    /// </summary>
    public void ResetCompetitionData()
    {
        this.competitionMode = false;
        this.competitionGameID = 0;
        this.competitionInfoList.Clear();
        this.competitionGroupInfoList.Clear();
        this.competitionScores.raceScoreList.Clear();
    }

    /// <summary>
    /// Upserts by roomid: it replaces the first entry with the same roomid, or else appends. While
    /// entries only arrive through this method, each room appears once. A null argument is read
    /// only inside the loop, so it throws on a non-empty list but is appended to an empty one.
    /// </summary>
    public void UpdateRoomItemDataInRoomList(RoomItemData roomItemData)
    {
        for (int i = 0; i < this.roomItemDataList.Count; i++)
        {
            if (this.roomItemDataList[i].roomid == roomItemData.roomid)
            {
                // Swaps in the new object rather than copying its fields, so anyone still holding
                // the old entry no longer sees what the list holds.
                this.roomItemDataList[i] = roomItemData;
                return;
            }
        }
        this.roomItemDataList.Add(roomItemData);
    }

    /// <summary>
    /// Replaces curRoomData by reference. Later changes to the passed object show up in
    /// curRoomData, and the other way round.
    /// </summary>
    public void UpdateRoomData(RoomData roomData)
    {
        this.curRoomData = roomData;
    }

    /// <summary>
    /// Returns the first entry with the given roomid, or null when no room matches, so callers must
    /// check for null before using the result.
    /// </summary>
    public RoomItemData GetRoomItemDataByID(int roomID)
    {
        for (int i = 0; i < this.roomItemDataList.Count; i++)
        {
            if (this.roomItemDataList[i].roomid == roomID)
            {
                return this.roomItemDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Upserts by userid into roomMemberDataList in the same way as the room upsert above: it
    /// replaces the first match, or else appends.
    /// </summary>
    public void UpdateRoomMemberData(RoomMemberData roomMemberData)
    {
        for (int i = 0; i < this.roomMemberDataList.Count; i++)
        {
            if (this.roomMemberDataList[i].userid == roomMemberData.userid)
            {
                this.roomMemberDataList[i] = roomMemberData;
                return;
            }
        }
        this.roomMemberDataList.Add(roomMemberData);
    }

    /// <summary>
    /// Handles a member leaving the room. In one scene, checked by its exact name, the entry stays
    /// in the list and is flagged offLine, so the member's data is still there until
    /// ClearOffLineRoomMember removes it. In every other scene the entry is removed at once. Only
    /// the first match is affected, and an unknown userID changes nothing.
    /// </summary>
    public void UpdateRoomMemberLeave(int userID)
    {
        for (int i = 0; i < this.roomMemberDataList.Count; i++)
        {
            if (this.roomMemberDataList[i].userid == userID)
            {
                // Compares the active scene's name exactly, including case, so a renamed scene
                // falls through to the removal branch.
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Carcassonne")
                {
                    this.roomMemberDataList[i].offLine = true;
                }
                else
                {
                    this.roomMemberDataList.RemoveAt(i);
                }
                // Stops after the first match. After RemoveAt the next entry moves into index i,
                // and continuing the loop would skip it when i++ runs.
                break;
            }
        }
    }

    /// <summary>
    /// Removes every member flagged offLine. Walking from the last index down means RemoveAt only
    /// shifts entries already checked. For example, with [A offline, B offline, C]: i=2 keeps C,
    /// i=1 removes B and i=0 removes A, leaving [C]. A forward loop would remove A, then find C at
    /// index 1 and skip B.
    /// </summary>
    public void ClearOffLineRoomMember()
    {
        for (int i = this.roomMemberDataList.Count - 1; i >= 0; i--)
        {
            if (this.roomMemberDataList[i].offLine)
            {
                this.roomMemberDataList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Sets readyStatus to false on every entry in the list, including members still kept there
    /// with offLine set.
    /// </summary>
    public void ResetRoomMemberReadyStatus()
    {
        for (int i = 0; i < this.roomMemberDataList.Count; i++)
        {
            this.roomMemberDataList[i].readyStatus = false;
        }
    }

    /// <summary>
    /// Returns the nickName of the first member with this id, or an empty string when there is
    /// none. A missing member and a member with an empty name therefore look the same to callers.
    /// </summary>
    public string GetNickNameByUserid(int userID)
    {
        for (int i = 0; i < this.roomMemberDataList.Count; i++)
        {
            if (this.roomMemberDataList[i].userid == userID)
            {
                return this.roomMemberDataList[i].nickName;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Same lookup as GetNickNameByUserid, but returns iconUrl, with an empty string when the
    /// member is absent.
    /// </summary>
    public string GetAvatarUrlByUserid(int userID)
    {
        for (int i = 0; i < this.roomMemberDataList.Count; i++)
        {
            if (this.roomMemberDataList[i].userid == userID)
            {
                return this.roomMemberDataList[i].iconUrl;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns -1 when the user is absent. The index is only valid until the list is next changed
    /// by a removal, by ClearOffLineRoomMember, or by direct edits.
    /// </summary>
    public int GetIndexOfRoomMemberDataByUserID(int userID)
    {
        for (int i = 0; i < this.roomMemberDataList.Count; i++)
        {
            if (this.roomMemberDataList[i].userid == userID)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the stored object itself, so changes made through the result alter the entry in
    /// roomMemberDataList.
    /// </summary>
    public RoomMemberData GetRoomMemberDataByUserID(int userID)
    {
        for (int i = 0; i < this.roomMemberDataList.Count; i++)
        {
            if (this.roomMemberDataList[i].userid == userID)
            {
                return this.roomMemberDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Looks up the player's own userid. After ResetData that id is -1, so the result is null
    /// unless some member's userid is -1.
    /// </summary>
    public RoomMemberData GetCurRoomMemberData()
    {
        return GetRoomMemberDataByUserID(this.userid);
    }

    /// <summary>
    /// Upserts by userid into whichever rank list the caller passes, for example
    /// meiliRankItemDataList or scoreRankItemDataList. New entries go to the end and nothing here
    /// re-sorts by value, so the list keeps arrival order.
    /// </summary>
    public void UpdateRankItemData(RankItemData rankItemData,List<RankItemData> rankItemDataList)
    {
        for (int i = 0; i < rankItemDataList.Count; i++)
        {
            if (rankItemDataList[i].userid == rankItemData.userid)
            {
                rankItemDataList[i] = rankItemData;
                return;
            }
        }
        rankItemDataList.Add(rankItemData);
    }

    /// <summary>
    /// Finds the gamedataList entry whose gameid equals the currently selected gameid, or returns
    /// null, for example right after ResetData sets gameid to 0.
    /// </summary>
    public UserGameData GetCurUserGameData()
    {
        for (int i = 0; i < this.gamedataList.Count; i++)
        {
            if (this.gamedataList[i].gameid == this.gameid)
            {
                return this.gamedataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Upserts by goods id into the shop list. This list is separate from myGoodsDataList, so the
    /// same id can exist in both with different goodsnum or isweared values.
    /// </summary>
    public void UpdateGoodsData(GoodsData newGoodsData)
    {
        for (int i = 0; i < this.shopGoods.Count; i++)
        {
            if (this.shopGoods[i].id == newGoodsData.id)
            {
                this.shopGoods[i] = newGoodsData;
                return;
            }
        }
        this.shopGoods.Add(newGoodsData);
    }

    /// <summary>
    /// Upserts by goods id into the owned-goods list, replacing the first match with the new object
    /// or appending it.
    /// </summary>
    public void UpdateMyGoodsData(GoodsData newGoodsData)
    {
        for (int i = 0; i < this.myGoodsDataList.Count; i++)
        {
            if (this.myGoodsDataList[i].id == newGoodsData.id)
            {
                this.myGoodsDataList[i] = newGoodsData;
                return;
            }
        }
        this.myGoodsDataList.Add(newGoodsData);
    }

    /// <summary>
    /// Returns the first owned item with this id, or null when the player does not own it.
    /// </summary>
    public GoodsData GetMyGoodsDataByid(int id)
    {
        for (int i = 0; i < this.myGoodsDataList.Count; i++)
        {
            if (this.myGoodsDataList[i].id == id)
            {
                return this.myGoodsDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Clears isweared on every owned item. wearedUrlList is not changed here, so it has to be
    /// updated separately to stay in step.
    /// </summary>
    public void ResetAllMyGoodsDataWearedStatus()
    {
        for (int i = 0; i < this.myGoodsDataList.Count; i++)
        {
            this.myGoodsDataList[i].isweared = false;
        }
    }

    /// <summary>
    /// Upserts by game id into encyclopediaList only. fightList has its own upsert below, so a game
    /// present in both lists must be updated in each.
    /// </summary>
    public void UpdateGameItemData(GameItemData gameItemData)
    {
        for (int i = 0; i < this.encyclopediaList.Count; i++)
        {
            if (this.encyclopediaList[i].id == gameItemData.id)
            {
                this.encyclopediaList[i] = gameItemData;
                return;
            }
        }
        this.encyclopediaList.Add(gameItemData);
    }

    /// <summary>
    /// Same upsert as UpdateGameItemData, keyed by id, but it targets fightList.
    /// </summary>
    public void UpdateFightGameItemData(GameItemData gameItemData)
    {
        for (int i = 0; i < this.fightList.Count; i++)
        {
            if (this.fightList[i].id == gameItemData.id)
            {
                this.fightList[i] = gameItemData;
                return;
            }
        }
        this.fightList.Add(gameItemData);
    }

    /// <summary>
    /// Upserts by info id into infoList. searchInfoList is not touched.
    /// </summary>
    public void UpdateInfoItemData(InfoItemData infoItemData)
    {
        for (int i = 0; i < this.infoList.Count; i++)
        {
            if (this.infoList[i].id == infoItemData.id)
            {
                this.infoList[i] = infoItemData;
                return;
            }
        }
        this.infoList.Add(infoItemData);
    }

    /// <summary>
    /// Upserts by gift id into giftItemDataList: it replaces the first match or appends.
    /// </summary>
    public void UpdateGiftItemData(GiftItemData giftItemData)
    {
        for (int i = 0; i < this.giftItemDataList.Count; i++)
        {
            if (this.giftItemDataList[i].id == giftItemData.id)
            {
                this.giftItemDataList[i] = giftItemData;
                return;
            }
        }
        this.giftItemDataList.Add(giftItemData);
    }

    /// <summary>
    /// Upserts by charge id into chargeInfoDataList: it replaces the first match or appends.
    /// </summary>
    public void UpdateChargeInfoData(ChargeInfoData chargeInfoData)
    {
        for (int i = 0; i < this.chargeInfoDataList.Count; i++)
        {
            if (this.chargeInfoDataList[i].id == chargeInfoData.id)
            {
                this.chargeInfoDataList[i] = chargeInfoData;
                return;
            }
        }
        this.chargeInfoDataList.Add(chargeInfoData);
    }

    /// <summary>
    /// Upserts by VIP entry id into vipInfoDataList: it replaces the first match or appends.
    /// </summary>
    public void UpdateVipInfoData(VIPInfoData vipInfoData)
    {
        for (int i = 0; i < this.vipInfoDataList.Count; i++)
        {
            if (this.vipInfoDataList[i].id == vipInfoData.id)
            {
                this.vipInfoDataList[i] = vipInfoData;
                return;
            }
        }
        this.vipInfoDataList.Add(vipInfoData);
    }
    /// <summary>
    /// Matches on the nested bean's userid. It reads .bean on both the stored entry and the
    /// argument, so on a non-empty list each needs a non-null bean. ResetData does not clear this
    /// list.
    /// </summary>
    public void UpdateRecentOnlineUsersData(XPRecentOnlineUserBean recentOnlineUserBean)
    {
        for (int i = 0; i < this.recentOnlineUsersList.Count; i++)
        {
            if (this.recentOnlineUsersList[i].bean.userid == recentOnlineUserBean.bean.userid)
            {
                this.recentOnlineUsersList[i] = recentOnlineUserBean;
                return;
            }
        }
        this.recentOnlineUsersList.Add(recentOnlineUserBean);
    }

    /// <summary>
    /// Compares the argument with the series field, not achievementid, so callers must pass a
    /// series value. It returns the first entry in that series, or null.
    /// </summary>
    public AchievementItemData GetAchievementItemDataByid(int id)
    {
        for (int i = 0; i < achievementItemDataList.Count; i++)
        {
            if (achievementItemDataList[i].series == id)
            {
                return achievementItemDataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first tips entry whose tipsGameID matches, or null. ResetData does not clear
    /// gameTipsList, so the tips persist across a reset.
    /// </summary>
    public LoadingTips GetGameTipsByGameID(int id)
    {
        for (int i = 0;i < gameTipsList.Count;++i)
        {
            if (gameTipsList[i].tipsGameID == id)
            {
                return gameTipsList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first bounty group for the given game id, or null. bountyInfoList also survives
    /// ResetData.
    /// </summary>
    public BountyInfos GetBountyInfoByGameID(int id)
    {
        for (int i = 0;i < bountyInfoList.Count;++i)
        {
            if (bountyInfoList[i].gameid == id)
            {
                return bountyInfoList[i];
            }
        }
        return null;
    }
}

/// <summary>
/// 系统配置数据
/// </summary>
public class SystemConfigData
{
    public int version;                 // 版本号.用来比较是否为最新版本
    public string trumpetServer;
    public int trumpetPort;
    public int changeNickNameCost;      // 改名字需要消耗钻石
    public int changeIconCost;          // 改头像需要消耗钻石
    public int createRoomNoPwdCost;     // 创建无密码房间消耗钻石
    public int createRoomPwdCost;       // 创建有密码房间消耗钻石
    public int sendTrumpetCost;         // 发送喇叭消耗钻石
    public int kickUserCost;            // 踢人消耗钻石
    /// <summary>
    /// The rate is x diamonds for 1 gold. For example, with a rate of 10, 50 diamonds give 5 gold.
    /// </summary>
    public int stoneExGoldRate;            // 钻石兑换金币比率（x钻石兑换1金币）
    public bool isOpenGame;
    public string notification;
    /// <summary>
    /// No instance is created in this class, so this stays null until it is assigned.
    /// </summary>
    public UpdateInfo updateInfo;

    public string officialWebsite;

    // 分享获得金币
    public int shareRewardGold;

    // 欢迎页相关数据
    public string welcome_pic_url;         // 页面链接
    /// <summary>
    /// Held as a string, unlike the other numeric settings here, so it must be parsed before use as
    /// a time value.
    /// </summary>
    public string welcome_pic_delay;          // 页面展示时间

    // 以下是配置广告相关
    public int ad_stone_limit;            // 广告次数上限
    public int ad_standings_limit;        // 广告次数上限
    public int ad_stone_count;            // 若领取成功增加的钻石数量
    public int ad_gold_count;             // 若领取成功增加的金币数量
    public int ad_gold_limit;             // 若领取成功增加的金币数量
    public int ad_gold_delay;             // 窗口显示时间

    // 以下是送金币
    public int gift_daily_gold_count;       //  推荐战绩发起者领取钻石上限
    public int gift_daily_gold_limit;       // 推荐战绩奖励玩家上限
    public int gift_sys_gold_count;         // 系统自动管理的几种游戏，首局战绩  系统赠送的金币数量
    public int gift_sys_gamecard_count;     // 系统自动管理的几种游戏的房卡数量

    public String record_share_key;         //分享战绩
}

/// <summary>
/// 更新信息
/// </summary>
public class UpdateInfo
{
    public string version;
    public string updateinfo;
    public string downloadurl;
    public int ismust;
    public double size;
    public long createtime;
}

/// <summary>
/// 成就数据类
/// </summary>
public class AchievementItemData
{
    public int gameid;              // 所属游戏
    public int achievementid;       // 成就id
    public string name;             // 成就名字
    public string description;      // 描述
    public string icon;             // 图标地址
    public int gold;                // 金币
    public int stone;               // 钻石
    public int meili;               // 魅力
    public string skin;             // 皮肤地址
    public string honor;            // 头衔名字
    public int honorid;             // 头衔id
    public int asknum;              // 要求次数
    public int series;              // 成就所属序列，完成后变为下一个
    /// <summary>
    /// Progress is nownum counted against asknum. The isfinished and isaward flags are stored
    /// separately, and nothing in this class derives them from the two counts.
    /// </summary>
    public int nownum;              // 当前数
    public bool isaward;            // 是否领取
    public bool isfinished;         // 是否完成
}

/// <summary>
/// 头衔数据类
/// </summary>
public class TitleItemData
{
    public string title;            // 头衔
    public int id;                  // ID
}

/// <summary>
/// 用于存储每年局游戏信息的类
/// </summary>
[Serializable]
public class UserGameData
{
    /// <summary>
    /// gameid is the key GetCurUserGameData matches against UserData.gameid.
    /// </summary>
    public int gameid;              // 游戏id
    public int userid;              // 用户id
    public string gamename;         // 游戏名被
    public string gameiconurl;      // 游戏图标url
    public int score;                // 积分
    public int exp;                 // 经验
    public int level;               // 等级
    public int totalbout;           // 总局数
    public int winbout;             // 胜局数
    public int losebout;            // 败局数
    public int escapebout;          // 逃跑局数
    public int standings;           // 名次
    public bool unlocked;           // 是否解锁
}

/// <summary>
/// 商城物品类
/// 
/// 商城上的物品请求到客户端后大概长这个样子: 
///     id      : 50
///     classid : 2
///     goodsname : 魅力草
///     goodsdec : 你盗我啊
///     goodstype : 2
///     iconurl : 图标地址
///     userurl : 佩戴特效地址
///     gameUrl : 游戏背景图片地址
///     goldnum : 5000
///     diamondNum : 0
///     sex : 0
///     canbuy : true
///     issingle : false
///     keepdays : 0
///     goodsnum : 0
///     isweared : 0
/// </summary> 
[Serializable]
public class GoodsData
{
    /// <summary>
    /// Key used by UpdateGoodsData, UpdateMyGoodsData and GetMyGoodsDataByid.
    /// </summary>
    public int id;                  // 物品id
    public int classid;             // 物品所属类型id
    public string goodsname;        // 物品名字
    public string goodsdec;         // 物品说明
    public int goodstype;           // 物品功能类型
    public string iconurl;          // 图标api地址
    public string userurl;          // 佩戴特效api地址
    public string gameurl;          // 游戏背景api地址
    public int goldnum;             // 金币数
    public int diamondNum;          // 钻石数
    public int sex;                 // 性别
    public bool canbuy;             // 是否能买
    public bool issingle;           // 是否为一次性道具
    public int keepdays;            // 时间
    public int goodsnum;            // 当前拥有数
    /// <summary>
    /// ResetAllMyGoodsDataWearedStatus sets this to false for every owned item.
    /// </summary>
    public bool isweared;           // 是否已经佩戴
}

/// <summary>
/// 房间列表项数据结构
/// </summary>
[Serializable]
public class RoomItemData
{
    // 以下是房间基础信息
    public int roomid;                  // 房间ID
    /// <summary>
    /// title and password start as empty strings rather than null, so string operations on a fresh
    /// instance do not throw.
    /// </summary>
    public string title = string.Empty;                 // 房间名字
    public string password = string.Empty;              // 房间密码
    public int nowNum;                  // 当前玩家的数量
    public int maxNum;                  // 支持的最大玩家数
    public int gameMode;                // 游戏种类模式
    public int teamMode;                // 游戏分组模式
    public int timeOut;                 // 超时时间 单位:秒
    public int status;                  // 房间状态
    public int gold;                    // 投注金额
    /// <summary>
    /// Starts at -1, while the other integers here default to 0.
    /// </summary>
    public int bountyID = -1;
}

/// <summary>
/// Type of UserData.curRoomData. Its string fields start empty, so reading them before they are
/// filled gives empty strings rather than null.
/// </summary>
[Serializable]
public class RoomData
{
    // 以下是房间基础信息
    public int gameid;                  // 游戏ID
    /// <summary>
    /// UserData.ResetData sets this to -1 when the user data is reset.
    /// </summary>
    public int roomid;                  // 房间ID
    public string title = string.Empty;                 // 房间名字
    public int nowNum;                  // 当前玩家的数量
    public int maxNum;                  // 支持的最大玩家数
    public int gameMode;                // 游戏种类模式
    public int teamMode;                // 游戏分组模式
    public int timeOut;                 // 超时时间 单位:秒
    public int status;                  // 房间状态
    public int bountyID = -1;

    // 以下是断线重连时服务器提供的数据
    public string chatid = string.Empty;                // 聊天服务器ID
    public string host = string.Empty;                  // 游戏服务器IP
    public int port;                    // 游戏服务器端口
    public string domain = string.Empty;                // 游戏服务器域名
    public string nickName = string.Empty;              // 玩家昵称
    public string chatService = string.Empty;           // 聊天服务端地址(域名)
    public string password = string.Empty;              // 房间密码MD5值
}

/// <summary>
/// 房间成员信息项数据结构
/// </summary>
public class RoomMemberData
{
    public string nickName;             // 成员昵称
    public int userid;                  // 成员ID
    public string iconUrl;              // 成员头像地址
    public string skinUrl;              // 成员物件皮肤
    /// <summary>
    /// Created in the constructor, so callers can add skins without a null check.
    /// </summary>
    public List<string> skinUrlList;    // 物品皮肤列表
    public int seatNum;                 // 成员座位号
    public int level;                   // 等级
    public bool readyStatus;            // 成员准备状态
    public string title = string.Empty;                 // 成员头衔
    /// <summary>
    /// Set by UserData.UpdateRoomMemberLeave in one scene and later removed from the list by
    /// ClearOffLineRoomMember.
    /// </summary>
    public bool offLine;                // 离线标记
    public bool speakStatus;            // 成员发言状态
    public bool isvip;                  // 是否是vip
    /// <summary>
    /// Starts at -1, while most other integers in this class default to 0.
    /// </summary>
    public int voiceMemberID = -1;      // RTMP语音服务器上ID
    public bool isRobot;                // 是否为机器人
    public UserGameData userGameData;   // 玩家游戏信息

    public RoomMemberData()
    {
        this.skinUrlList = new List<string>();
    }

    /// <summary>
    /// Runs only when the garbage collector finalizes the instance, at no set time, and empties the
    /// skin list then.
    /// </summary>
    ~RoomMemberData()
    {
        this.skinUrlList.Clear();
    }
}

public class RoomLookerData
{
    public int userid;
    public string iconurl;
    public string nickname;
}

/// <summary>
/// 排行榜成员信息项数据结构
/// </summary>
public class RankItemData
{
    public int userid;              // 用户ID
    public string nickname;         // 昵称
    public string iconUrl;          // 头像地址
    public int value;               // 数值[魅力值.积分]
}

/// <summary>
/// 单个推荐战绩用户信息数据结构
/// </summary>
public class RecordPlayerData
{
    public int userid;              // 玩家ID
    public string nickname;         // 玩家昵称
    public int sortnum;             // 玩家排序
    public int gold;                // 获取或消耗的金币
    public int exp;                 // 获取或消耗的经验
    public int score;               // 获取或消耗的积分
    public int standings;           // 名次
    public bool isescape;           // 是否逃跑
    public bool iswin;              // 是否获胜
}

/// <summary>
/// 推荐战绩项数据结构
/// </summary>
public class RecordItemData
{
    public long dateTime;                   // 时间
    public int recordID;                    // 录像Id
    public string recordUrl;                // 录像地址
    public bool isOwn;                      // 是否是自己的
    public int hotSort;                     // 当前游戏最热排序位
    public int newSort;                     // 当前游戏最新排序位
    public List<RecordPlayerData> recordPlayerList;     // 玩家列表

    /// <summary>
    /// Starts both sort positions at -1 and creates an empty player list, so SortList and loops
    /// over the players work on a fresh object.
    /// </summary>
    public RecordItemData()
    {
        this.hotSort = -1;
        this.newSort = -1;
        this.recordPlayerList = new List<RecordPlayerData>();
    }

    ~RecordItemData()
    {
        this.recordPlayerList.Clear();
    }

    /// <summary>
    /// Sorts players in place in ascending sortnum order; for example, sortnum values 3, 1, 2 come
    /// out as 1, 2, 3. Players with equal sortnum may end in either order.
    /// </summary>
    public void SortList()
    {
        recordPlayerList.Sort(Compare);
    }

    /// <summary>
    /// Static so that it can be passed to List.Sort as a Comparison delegate.
    /// </summary>
    static private int Compare(RecordPlayerData a, RecordPlayerData b)
    {
        return a.sortnum.CompareTo(b.sortnum);
    }
}

/// <summary>
/// 聊天内容项
/// </summary>
public class ChatItemData
{
    public bool bPlayed;                    // 是否已被播放
    public string userName;                 // 发送者的名称
    public string content;                  // 内容
}

/// <summary>
/// 百科游戏信息项数据结构
/// </summary>
public class GameItemData
{
    //------------------------  +UserGame需求+  ------------------------
    public int gameRanking;             // 游戏排名
    public int recommendStatus;         // 是否推荐
    public int recommendNum;            // 游戏推荐点赞数
    public int unRecommendNum;          // 游戏不推荐点菜粗
    public string gameNameEn;           // 游戏英文名称
    public string gameDescription;      // 游戏玩法简介
    public string gameVideoUrl;         // 教学视频地址
    public string gameRuleUrl;          // 规则地址
    //------------------------  -UserGame需求-  ------------------------

    public int id;                      // 游戏ID
    public int gameLaunchId;            // 游戏目标ID
    public string gameNameCh;           // 游戏中文名字
    public int gameMinPlayer;           // 游戏最少玩家数
    public int gameOptimumPlayer;       // 游戏最适玩家数
    public int gameMaxPlayer;           // 游戏最多玩家数
    public int gameMinDuration;         // 游戏最短时长
    public int gameMaxDuration;         // 游戏最长时长
    public double gameGrade;            // 游戏评分
    public int gameDifficultyIndex;     // 游戏难度系数
    public int commentNum;              // 评论数目
    public string gameIcon;             // 游戏icon
    public string gameCover;            // 游戏封面
    public string gameIntro;
    public int gameOnlineNum;           // 游戏在线人数
    public int gameBelongType;          // 游戏种类
    public bool unLocked;               // 游戏是否赛前解锁
    public int markType;                // 游戏标记类型 -1 未标记，0-找朋友，1-能解锁，2-对战排名，3-有活动

    /// <summary>
    /// Maps gameDifficultyIndex values 1 to 4 to four fixed labels. Any other value, including the
    /// default 0, gets the fallback label; for example, index 3 returns the third label.
    /// </summary>
    public string GameDifficultyCH
    {
        get
        {
            switch (this.gameDifficultyIndex)
            {
                case 1:
                    return "毛线";
                case 2:
                    return "轻度策略";
                case 3:
                    return "中度策略";
                case 4:
                    return "重度策略";
                default:
                    return "未知";
            }
        }
    }
}

/// <summary>
/// 资讯项数据结构
/// </summary>
public sealed class InfoItemData
{
    /// <summary>
    /// Key used by UserData.UpdateInfoItemData.
    /// </summary>
    public int id;                      // 资讯列表 ID
    public string infoTitle;            // 资讯标题
    public string infoTitleImageUrl;    // 资讯标题图像地址
    public string infoUrl;              // 资讯地址
    public int infoOwnerId;             // 资讯作者Id
    public string infoOwner;            // 资讯作者
    public string infoCreateDate;       // 资讯创建时间
    public int commentNum;              // 评论数目

    public int infoType;                // 1-新闻 2-教学 3-活动 4-公告

    public int gameid;                  // 资讯相关的游戏ID
}

/// <summary>
/// 广告位 信息数据结构
/// </summary>
public class AdItemData : EnhanceScrollView.ListData
{
    /// <summary>
    /// adOrder, which UserData.adList sorts on and renumbers, is inherited from
    /// EnhanceScrollView.ListData rather than declared here.
    /// </summary>
    public int id;                  // 广告ID
    public string adContent;        // 广告文案
    public string adUrl;            // 广告地址
    public string adImageUrl;       // 广告图片地址
    public int adType;              // 广告类型 0-默认 1-首页广告 2-红包广告 3-积分赛广告
}

/// <summary>
/// 礼物项数据结构
/// </summary>
public class GiftItemData
{
    /// <summary>
    /// Key used by UserData.UpdateGiftItemData.
    /// </summary>
    public int id;                  // 礼物ID
    public string title;            // 礼物名字
    public string info;             // 介绍
    public string iconUrl;          // 图标地址
    public int meili;               // 魅力值
    public int diamond;             // 钻石
    public int gold;                // 金币
}

/// <summary>
/// 收到礼物数据结构
/// </summary>
[Serializable]
public class ReceiveGiftData
{
    public int userid;              // 前端传该礼物是谁赠送
    public int targetuserid;        // 目标玩家
    public int giftid;              // 礼物id
}

/// <summary>
/// 充值信息列表
/// </summary>
public class ChargeInfoData
{
    /// <summary>
    /// Key used by UserData.UpdateChargeInfoData.
    /// </summary>
    public int id;                  // 充值ID
    public string title;            // 标题
    public string iconUrl;          // 物品ICON地址
    public int costMoney;           // 消耗人民币(单位分)
    public int diamondNum;          // 可兑换的钻石数(充值只能买钻石)
}

/// <summary>
/// Push数据
/// 邀请推送
/// {
/// "inviteid": "0",					//邀请码
/// "alert": "电脑邀你玩吹牛,在线等,速来",	 //消息
/// "from": "1",						//发起者
/// "fromnick": "来自电脑",			 //昵称
/// "gameid": "1",					 //游戏ID
/// "gamename": "吹牛",				 //游戏名
/// "invitetype": "0",				//邀请方式 0PUSH邀请		1-短信邀请		2-私信邀请
/// "roomid": "222222",				//房间编号
/// "roomname": "2比1房间",			 //房间名称
/// "password": "1",					//是否需要房间密码 0:不需要 	   1:须要
/// "pushtype": "0"					//type类型 	 0-邀请    1-圈子欢迎语   2-圈子更新消息
/// }
/// 其他推送
/// { "type": "2", "title": "标题", "content": "文本信息", "url": "超链接", "urlDesc": "超链接对应的文本内容" }
/// </summary>
[Serializable]
public class PushData
{
    /// <summary>
    /// Every field is a string, including numeric values such as gameid and roomid, so callers must
    /// convert them before any numeric use.
    /// </summary>
    public string inviteid;     //邀请码
    public string alert;        //消息
    public string fromid;       //发起者
    public string fromnick;     //昵称
    public string gameid;       //游戏ID
    public string gamename;     //游戏名
    public string invitetype;   //邀请方式
    public string roomid;       //房间编号
    public string roomname;     //房间名称
    public string password;     //是否需要房间密码 0:不需要   1:须要
    public string pushtype;     //type类型  0-邀请    1-圈子欢迎语    2-圈子更新消息
    public string url;          //help写 (弹窗中加载的链接  特殊字符进行roomid 串拼接)
    public string title;        //标题
    public string urldesc;      //按钮文字
    public string reportTxt;    //prompt写
    public string content;      //content 显示位置
}

[Serializable]
public class GameUnlockCostData
{
    public string discountcontent;
    public string discountexpire;
    public string discountstart;
    public int gameid;
    /// <summary>
    /// Discounts are doubles, while prices are ints, so any discounted price has to be computed and
    /// rounded by the caller.
    /// </summary>
    public double golddiscount;
    public int goldprice;
    public double stonediscount;
    public int stoneprice;
}

[Serializable]
public class BuyGameResultData
{
    public int gameid;
    public string gamename;
    public int butype;
    public int stoneprice;
    public int goldprice;
    public double stonediscount;
    public double golddiscount;
    public int stonecost;
    public int goldcost;
    public int stone;
    public int gold;
}

[Serializable]
public class PersonalData
{
    public string nickname;
    public string iconurl;
    public int gold;
    public int stone;
    public int meili;
    /// <summary>
    /// Uses arrays rather than lists, so items cannot be added in place; callers copy them into
    /// UserData's lists when needed.
    /// </summary>
    public UserGameData[] gamedatas;
    public GoodsData[] goods;
}

[Serializable]
public class ReportCacheData
{
    public int gameid;
    public string infourl;
}

/// <summary>
/// 推荐战绩项数据结构
/// </summary>
public class RecommendRecord
{
    public int recordid;                        // 记录ID
    public int gameid;                          // 游戏ID
    public long dateTime;                       // 时间
    public int playCount;                       // 回放次数
    public int supportCount;                    // "赞"的次数
    public int commentCount;                    // 评论次数
    public string strTitle;                     // 推荐战绩标题

    public List<CommentPlayer> commentPlayerList;

    /// <summary>
    /// Creates the comment list up front, so a new record never exposes null there.
    /// </summary>
    public RecommendRecord()
    {
        this.commentPlayerList = new List<CommentPlayer>();
    }

    ~RecommendRecord()
    {
        this.commentPlayerList.Clear();
    }

    /// <summary>
    /// Carries the same per-player result fields as RecordPlayerData, plus an avatar address, the
    /// record id and a game report string.
    /// </summary>
    public class CommentPlayer
    {
        public int userid;              // 玩家ID
        public string nickname;         // 玩家昵称
        public string iconurl;          // 玩家头像URL
        public int sortnum;             // 玩家排序
        public int gold;                // 获取或消耗的金币
        public int exp;                 // 获取或消耗的经验
        public int score;               // 获取或消耗的积分
        public int standings;           // 名次
        public bool isescape;           // 是否逃跑
        public bool iswin;              // 是否获胜

        public int recordid;            // 推荐战绩ID
        public string gamereport;       // 游戏的评价
    }
}

/// <summary>
/// 推荐战绩评论项数据结构
/// </summary>
public class RecommendRecordInfo
{
    public int userid;                                          // 用户ID
    public int recordid;                                        // 记录ID
    public int gameid;                                          // 游戏ID
    public long createTime;                                     // 时间
    public string gameReport;                                   // 玩法评分
    /// <summary>
    /// Both lists are created at declaration, and Reset clears them instead of setting them to
    /// null, so callers can iterate without a null check.
    /// </summary>
    public List<Comment> commentList = new List<Comment>();     // 评论内容，若为NULL则没有
    public List<Support> supportList = new List<Support>();     // 赞的人列表

    ~RecommendRecordInfo()
    {
        commentList.Clear();
        supportList.Clear();
    }

    /// <summary>
    /// Clears the ids, the report and both lists. createTime is not reset and keeps its last value.
    /// </summary>
    public void Reset()
    {
        recordid = 0;
        userid = 0;
        gameid = 0;
        gameReport = string.Empty;
        commentList.Clear();
        supportList.Clear();
    }

    /// <summary>
    /// 每条评论的数据结构
    /// </summary>
    public class Comment
    {
        public int id;                      // 玩家ID
        public int userid;                  // 玩家ID
        public string nickname;             // 玩家昵称
        public int recordid;                // 推荐战绩ID
        public int step;                    // 步数
        public string comment;              // 评论内容
        public long createTime;             // 评论创建时间
        public bool bVIP;                   // VIP
    }

    /// <summary>
    /// 每个赞的数据结构
    /// </summary>
    public class Support
    {
        public int id;                      // 玩家ID
        public int userid;                  // 玩家ID
        public string nickname;             // 玩家昵称
        public int recordid;                // 推荐战绩ID
        public int step;                    // 步数
        public long createTime;             // 创建时间
    }
}

/// <summary>
/// 每个游戏资讯
/// </summary>
public class LoadingTips
{
    public int tipsGameID;              //游戏ID
    public List<string> loadingTipsList;            //游戏小贴士信息

    /// <summary>
    /// Creates the tips list up front, so a new entry never exposes null there.
    /// </summary>
    public LoadingTips()
    {
        this.loadingTipsList = new List<string>();
    }

    ~LoadingTips()
    {
        this.loadingTipsList.Clear();
    }
}

/// <summary>
/// 每个赏金信息
/// </summary>
public class BountyInfoItem
{
    public int basereward;
    public int bountyid;
    public int gameid;
    public int isdefault;
    public int level;
    public int maxreward;
    public int rate;
    public int rewardtype;
}

public class BountyInfos
{
    public int gameid;
    public List<BountyInfoItem> bountyInfoItemList;

    /// <summary>
    /// Creates the item list up front, so UserData.GetBountyInfoByGameID callers get an empty list
    /// rather than null for a new group.
    /// </summary>
    public BountyInfos()
    {
        this.bountyInfoItemList = new List<BountyInfoItem>();
    }

    ~BountyInfos()
    {
        this.bountyInfoItemList.Clear();
    }
}

/// <summary>
/// 比赛信息
/// </summary>
public class CompetitionInfo
{
    public RaceInfo raceInfo;
    public List<RaceStep> raceStepList;
    public List<RaceReward> raceRewardList;
    public List<RewardPlayer> rewardPlayerList;
    public RacePlayer racePlayer;

    public class RaceInfo
    {
        public long createtime;
        public int currentstepid;
        public int factioncount;
        public int factionplayercount;
        public int gameid;
        public int gamemode;
        public int maxplayercount;
        public int minplayercount;
        public int raceid;
        public int roomtimeout;
        public string rule;
        public int signcostgold;
        public int signcoststone;
        public int state;
        public string title;
    }

    public class RaceStep
    {
        public long starttime;
        public long endtime;
        public long lasttime;
        public int racecount;
        public int raceid;
        public int stepid;
        public int steptype;
        public string title;
    }

    public class RaceReward
    {
        public int raceid;
        public int rankid;
        public string rankname;
        public int ranking;
        public int rewardid;
        public int rewardcash;
        public int rewardgold;
        public int rewardstone;
    }

    public class RacePlayer
    {
        public int raceid;
        public string status;
        public int userid;
        public int groupid;
        public string groupname;
        public string nickname;
        public string iconurl;
        public int isrise;
    }

    public class RewardPlayer
    {
        public int raceid;
        public int userid;
        public int rewardid;
        public int ranking;
        public int rewardcash;
        public int rewardgold;
        public int rewardstone;
        public string nickname;
        public string iconurl;
    }

    /// <summary>
    /// Creates every nested object and list, so a new instance never holds null in raceInfo,
    /// racePlayer or the three lists.
    /// </summary>
    public CompetitionInfo()
    {
        this.raceInfo = new RaceInfo();
        this.raceStepList = new List<RaceStep>();
        this.raceRewardList = new List<RaceReward>();
        this.rewardPlayerList = new List<RewardPlayer>();
        this.racePlayer = new RacePlayer();
    }

    ~CompetitionInfo()
    {
        this.raceStepList.Clear();
        this.raceRewardList.Clear();
        this.rewardPlayerList.Clear();
    }

    /// <summary>
    /// Sorts the steps by ascending stepid and the reward players by ascending ranking, both in
    /// place. raceRewardList keeps its existing order.
    /// </summary>
    public void SortList()
    {
        this.raceStepList.Sort(Compare);
        this.rewardPlayerList.Sort(CompareRewardPlayer);
    }

    /// <summary>
    /// Static comparisons on a single integer field each, passed to List.Sort as delegates. Ties
    /// may end in either order.
    /// </summary>
    static private int Compare(RaceStep a, RaceStep b)
    {
        return a.stepid.CompareTo(b.stepid);
    }

    static private int CompareRewardPlayer(RewardPlayer a, RewardPlayer b)
    {
        return a.ranking.CompareTo(b.ranking);
    }
}
