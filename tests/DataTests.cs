/*
 * Runs host scripts in the stones scene that call and set members of the player's data, the Alvara
 * and Art beans and the Gizmos build rules, then checks the printed answers. Each `call` prints
 * its result as a "= " line after the echoed command, so the asserts look for those lines in the
 * order the script asks for them.
 */
using Xunit;

/// <summary>The data and rule libraries (the player's data, the Art card table, the Gizmos payment rules), driven by the host's call and set.</summary>
public class DataTests
{
    /// <summary>
    /// Prefix that reaches the player's data through the NetManager singleton. Inside the
    /// interpolated scripts, doubled braces stand for literal JSON braces.
    /// </summary>
    private const string Data = "NetManager.Instance().userData";

    [Fact]
    public void UserDataUpsertsLooksUpSortsAdsAndResets()
    {
        // Room 1 is sent twice. The second update replaces its title in place rather than adding a
        // row, so the list stays room 1 then room 2. The ads go in with adOrder 3, 7, 3 and come
        // back sorted and renumbered 1, 2, 3.
        string output = TestHost.Run("stones", $@"call {Data}.UpdateRoomItemDataInRoomList({{""roomid"":1,""title"":""a""}})
call {Data}.UpdateRoomItemDataInRoomList({{""roomid"":2,""title"":""b""}})
call {Data}.UpdateRoomItemDataInRoomList({{""roomid"":1,""title"":""c""}})
call {Data}.roomItemDataList
call {Data}.GetNickNameByUserid(5)
call {Data}.GetRoomItemDataByID(9)
set {Data}.adList [{{""adOrder"":3,""id"":1}},{{""adOrder"":7,""id"":2}},{{""adOrder"":3,""id"":3}}]
call {Data}.ResetData()
call {Data}.roomItemDataList.Count
call {Data}.gameRuleUrlList");
        Assert.Contains("[{roomid: 1, title: \"c\"", output);
        Assert.Contains("}, {roomid: 2, title: \"b\"", output);
        // An unknown user id answers an empty string. Carriage returns are stripped so the newline
        // after it matches on any platform.
        Assert.Contains("= \"\"\n", output.Replace("\r", ""));
        Assert.Contains("= null", output);
        // Ads 1 and 3 share adOrder 3, so either may come first; only ad 2, with 7, has a fixed
        // last place.
        Assert.Matches("adList = \\[\\{id: [13],.*adOrder: 1\\}, \\{id: [13],.*adOrder: 2\\}, \\{id: 2,.*adOrder: 3\\}\\]", output);
        Assert.Contains("= 0", output);
        // After ResetData the rule URL list holds 18 empty strings.
        Assert.Contains("= [" + string.Join(", ", System.Linq.Enumerable.Repeat("\"\"", 18)) + "]", output);
    }

    [Fact]
    public void AlvaraBeansCopyOnlyWhatTheirCommentsSay()
    {
        // The `{json}:Type.Method` form calls the method on a bean built from that JSON.
        // RefreshBaseInfo takes id, nickname, seat and skins from its argument but keeps standings
        // 2. SetAddInfo takes standings, exp, gold and iswin but keeps playerId 1 and sortnum 4.
        string output = TestHost.Run("stones", @"call {""playerId"":1,""nickname"":""old"",""standings"":2,""sortnum"":4}:AlvaraBasePlayerBean.RefreshBaseInfo({""playerId"":7,""nickname"":""new"",""seatNum"":3,""standings"":9,""skinUrlList"":[""b""]})
call {""playerId"":1,""sortnum"":4}:AlvaraBasePlayerBean.SetAddInfo({""userid"":9,""sortnum"":8,""standings"":1,""exp"":20,""gold"":300,""iswin"":1})
call {}:Art_PlayerInfo.InitBuyCardNumData()");
        Assert.Contains("playerId: 7, nickname: \"new\", iconUrl: null, seatNum: 3, isrobot: false, isVip: false, offLine: false, standings: 2, exp: 0, skinUrlList: [\"b\"]", output);
        Assert.Contains("playerId: 1, nickname: null, iconUrl: null, seatNum: 0, isrobot: false, isVip: false, offLine: false, standings: 1, exp: 20, skinUrlList: [], gold: 300, iswin: 1, isescape: false, sortnum: 4", output);
        Assert.Contains("buyCardNum: {0: 0, 1: 0, 2: 0, 3: 0, 4: 0}", output);
    }

    [Fact]
    public void ArtCardTableGivesTypeNameAndBidTypeById()
    {
        // Init must load the table before any lookup. The unknown ID 999 shows up as
        // KeyNotFoundException and the script still runs on. Parsing "7:1:x" yields a bean with
        // every field at its default.
        string output = TestHost.Run("stones", @"call Art_CardHelper.Instance().Init()
call Art_CardHelper.Instance().GetCardDataByID(205)
call Art_CardHelper.Instance().GetCardDataByID(999)
call Art_CardHelper.Instance().ParseCardData(""7:1:x"")");
        Assert.Contains("= {ID: 205, type: 2, bidType: 2, name: \"白梨园地产\"}", output);
        Assert.Contains("KeyNotFoundException", output);
        Assert.Contains("= {ID: 0, type: 0, bidType: 0, name: null}", output);
    }

    [Fact]
    public void GizmosDecidesWhetherACardCanBeBuiltAndHowItIsPaid()
    {
        // A fromColor of 5 accepts any colour. The payment [1, 4, 4] below shows this: one black
        // ball is turned to red, and two red balls are paid as they are.
        const string anyCard = @"{""level"":1,""exchangeCardSkillBean"":{""exchangeList"":[{""fromColor"":5,""fromNum"":1,""toColor"":4,""toNum"":1}]}}";
        const string blackOne = @"{""level"":1,""exchangeCardSkillBean"":{""exchangeList"":[{""fromColor"":1,""fromNum"":1,""toColor"":5,""toNum"":1}]}}";
        const string blackTwo = @"{""level"":1,""exchangeCardSkillBean"":{""exchangeList"":[{""fromColor"":1,""fromNum"":2,""toColor"":5,""toNum"":1}]}}";
        string output = TestHost.Run("stones", $@"call Gizmos_Tool.ComputePlayerCanBuildCard({{""red"":2}}, {{""level"":2,""payColor"":4,""payNum"":3}}, false, false)
call Gizmos_Tool.ComputePlayerCanBuildCard({{""red"":2,""black"":1,""exchangeCards"":[{anyCard}]}}, {{""level"":2,""payColor"":4,""payNum"":3}}, false, false)
call Gizmos_Tool.ComputePlayerBuildCardPayBalls({{""red"":2,""black"":1,""exchangeCards"":[{anyCard}]}}, {{""level"":2,""payColor"":4,""payNum"":3}}, false)
call Gizmos_Tool.ComputePlayerCanBuildCard({{""black"":3,""exchangeCards"":[{blackOne},{blackTwo},{blackOne}]}}, {{""level"":2,""payColor"":4,""payNum"":4}}, false, false)");
        // Three black balls: the two-ball card makes 2 red, the next one-ball card only 1 more.
        Assert.Matches("= false\\s*$", output);
        // There are exactly two false answers, the first and the last. Two red balls alone cannot
        // pay three red, and the exchange card makes the middle build possible.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, "= false").Count);
        Assert.Contains("= true", output);
        Assert.Contains("= {payBalls: [1, 4, 4], useCardActions: [{cardIndex: 0, useBall: 1, toBall: 4, num: 1}]}", output);
    }

    [Fact]
    public void GizmosAnyColourCardPaysWithTheBestColourAndDiscountsApply()
    {
        // Any-colour cost: blue (2 balls) beats yellow (1). A free level-1 build costs nothing; the
        // search discount applies only when searching; a produce card turns one red into two.
        string output = TestHost.Run("stones", @"call Gizmos_Tool.ComputePlayerBuildCardPayBalls({""blue"":2,""yellow"":1}, {""level"":2,""payColor"":5,""payNum"":2}, false)
call Gizmos_Tool.ComputePlayerCanBuildCard({""enableFreeBuildCard1Num"":1}, {""level"":1,""payColor"":1,""payNum"":2}, false, false)
call Gizmos_Tool.ComputePlayerCanBuildCard({""red"":1,""enableBuildSearchCardMinus1BallNum"":1}, {""level"":3,""payColor"":4,""payNum"":2}, true, false)
call Gizmos_Tool.ComputePlayerCanBuildCard({""red"":1,""enableBuildSearchCardMinus1BallNum"":1}, {""level"":3,""payColor"":4,""payNum"":2}, false, false)
call Gizmos_Tool.ComputePlayerCanBuildCard({""red"":1,""exchangeCards"":[{""level"":1,""exchangeCardSkillBean"":{""exchangeList"":[{""fromColor"":4,""fromNum"":1,""toColor"":4,""toNum"":2}]}}]}, {""level"":2,""payColor"":4,""payNum"":2}, false, false)");
        // Each "> [^\n]+" skips an echoed command, so the pattern pins the five answers in script
        // order.
        Assert.Matches("payBalls: \\[2, 2\\], useCardActions: \\[\\]\\}\\s+> [^\\n]+\\s+= true\\s+> [^\\n]+\\s+= true\\s+> [^\\n]+\\s+= false\\s+> [^\\n]+\\s+= true", output);
    }
}
