/*
 * Plays the "cita" scene in single, tutorial and watch modes against the robot game judge, reached
 * as Cita_RobotGameJudge.Instance(). Tests either click through the UI or call the judge directly,
 * and read "= " answers, "[log]" lines and shown panels. UnityEngine.Random.InitState fixes the
 * deal, so the hands and hero choices the assertions name depend on the seed. Where a test changes
 * a player's coins, it sets them in both the judge and Cita_Game, since each keeps its own player
 * data.
 */
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

public class CitaTests
{
    private const string Judge = "Cita_RobotGameJudge.Instance()";

    // The player's part each second: pick the first hero, take coins, build the first hand card, end the turn.
    private static string PlayerLoop(int seconds)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < seconds; i++)
        {
            sb.Append("wait 1\nclick Hero0\nwait 0.5\nclick Hero0/Comfirm\nclick BtnCoinOrCard\nclick BtnCoin\n");
            sb.Append("click HandCards/HandCard(Clone)\nclick BtnBuildCard\nclick BtnActionStop\n");
        }
        return sb.ToString();
    }

    [Fact]
    public void SingleGameAgainstRobotsEndsOnTheScorePanel()
    {
        string output = TestHost.Run("cita", "call UnityEngine.Random.InitState(1)\n" + PlayerLoop(300) + "show PanelGameOver",
            "--mode single --players 4");
        Assert.Contains("[log] #### 玩家(1001)建造卡牌(", output);
        Assert.Contains("[log] #### 收到游戏结束消息 ####", output);
        // The last game-over panel must list one ranked row per player, four in all.
        string panel = output.Substring(output.LastIndexOf("PanelGameOver <Cita_PanelGameOver>"));
        Assert.Equal(4, Regex.Matches(panel, @"Row\d text=""\d\. ").Count);
        Assert.Contains("首先完成4", panel);
        Assert.Contains(". 玩家 ", panel);
    }

    [Fact]
    public void TutorialWalksItsStepsOnTapsToTheResult()
    {
        string output = TestHost.Run("cita", @"wait 0.1
click BtnStart
wait 10.5
click Hero0
wait 0.5
click Hero5/Comfirm
wait 1.5
click BtnCoinOrCard
click BtnCoin
wait 1.5
click HandCards/HandCard(Clone)
click BtnBuildCard
wait 3.5
click PanelPlayer0/Skills/Skill1
click PanelPlayer0/Skills/Skill0
wait 1.5
click PanelPlayer0/Skills/Skill1
click PanelPlayer1
click PanelPreviewOrDestroyCard/Cards/Card0
click BtnDestroy
wait 2.5
show PanelPlayer1/Builds
click BtnActionStop
wait 1.5
click Step12/BtnNext
wait 1.5
show PanelGameOver
show Step13", "--mode tutorial");
        Assert.Contains("PanelPlayer0/Skills/Skill1 is not interactable", output);
        Assert.DoesNotContain("Build_1 sprite", output.Substring(output.IndexOf("> show PanelPlayer1/Builds")));
        Assert.Contains("Row0 text=\"1. 机器人2号 35分", output);
        // The score parts add up to the total: 23 + 0 + 0 + 2 + 0 = 25.
        Assert.Contains("Row1 text=\"2. 玩家 25分 (建筑23 五类0 首先完成0 完成2 特殊0)\"", output);
        // Newlines on both sides match Step13 only when it has no "(inactive)" mark.
        Assert.Contains("\nStep13\n", output);
    }

    [Fact]
    public void HandCardsSelectOneOrManyAndEnlargeWhileHeld()
    {
        string output = TestHost.Run("cita", @"call UnityEngine.Random.InitState(3)
wait 9
hand
hand 1 click
hand 2 click
call HandCards:Cita_UpdateSelfHandCard.GetSelectedIds()
hand 2 click
call HandCards:Cita_UpdateSelfHandCard.GetSelectedIds()
hand 3 down
wait 0.6
hand
hand 3 up
hand 3 click
wait 0.1
hand
call HandCards:Cita_UpdateSelfHandCard.GetSelectedIds()
call HandCards:Cita_UpdateSelfHandCard.SetSelectedStatus(Cita_HandCardSelectedType.Type_Reset)
wait 0.1
hand 0 click
hand 2 click
hand 3 click
hand 2 click
call HandCards:Cita_UpdateSelfHandCard.GetSelectedIds()", "--mode single --players 4");
        // Seed 3 deals cards 4, 4, 6 and 12, all flat at scale 1.
        Assert.Contains("card 0: card_4 y=0 scale=1\ncard 1: card_4 y=0 scale=1\ncard 2: card_6 y=0 scale=1\ncard 3: card_12 y=0 scale=1", output);
        // Clicking card 1 then card 2 keeps only card 2, so [6], and clicking it again clears it.
        // After a 0.6 s hold and release, the click selects nothing. After Type_Reset, picks
        // accumulate: 0, 2 and 3, then 2 again toggles off, leaving 4 and 12.
        Assert.Equal(new[] { "[6]", "[]", "[]", "[4, 12]" }, Results(output));
        Assert.Contains("card 3: card_12 y=300 scale=2", output);
        // The flat line for cards 2 and 3 appears twice: in the first listing and again after the
        // held card shrinks back.
        Assert.Equal(2, Regex.Matches(output, "card 2: card_6 y=0 scale=1\ncard 3: card_12 y=0 scale=1").Count);
    }

    [Fact]
    public void CardSkillHintsUseObservatoryAtOnceAndLabAfterADiscard()
    {
        string output = TestHost.Run("cita", $@"call UnityEngine.Random.InitState(3)
wait 9
click Hero0
wait 0.5
click Hero0/Comfirm
wait 20
set {Judge}.GetPlayerDataByUserid(1001).coin 12
set Cita_Game.Instance().GetPlayerDataByUserid(1001).coin 12
call {Judge}.OnRecvPlayerActionBuildCard(1001, 22)
call {Judge}.OnRecvPlayerActionBuildCard(1001, 25)
click Build_22
show UseCardSkillHint/Content
click UseCardSkillHint/BtnCancel
show UseCardSkillHint
click Build_22
click UseCardSkillHint/BtnConfirm
show PanelPlayer0/CardNum
click Build_25
show UseCardSkillHint/Content
click UseCardSkillHint/BtnConfirm
show PanelPlayerAction/Select
hand 1 click
click PanelPlayerAction/Select/BtnConfirm
show PanelPlayer0/Coin
show PanelPlayer0/CardNum", "--mode single --players 4");
        Assert.Contains("TextHint text=\"每回合1次，支付2枚金币，获得3张卡牌。\"", output);
        Assert.Contains("UseCardSkillHint (inactive)", output);
        Assert.Contains("[log] #### 玩家(1001)使用技能(100) ####\n> show PanelPlayer0/CardNum\nCardNum text=\"7\"", output);
        Assert.Contains("TextHint text=\"每回合1次，丢弃1张手牌，获得2枚金币。\"", output);
        Assert.Contains("Select\n  TextHint text=\"请选择要丢弃的1张手牌\"", output);
        // The discard skill runs only after one hand card is chosen and confirmed. It leaves 2
        // coins and one card fewer than the 7 after building 22's skill.
        Assert.Contains("[log] #### 玩家(1001)使用技能(101) ####\n> show PanelPlayer0/Coin\nCoin text=\"2\"\n> show PanelPlayer0/CardNum\nCardNum text=\"6\"", output);
    }

    [Fact]
    public void TopPanelCountsDownWithWarningsAndQuitsToTheHall()
    {
        string output = TestHost.Run("cita", @"call UnityEngine.Random.InitState(3)
wait 9
show PanelTop/TextTime
wait 46
show PanelTop/TextTime
click Hero0
wait 0.5
click Hero0/Comfirm
wait 3
click BtnQuit
wait 0.1", "--mode single --players 4");
        Assert.Contains("TextTime text=\"45\"", output);
        Assert.Contains("TextTime text=\"0\"", output);
        // The countdown warns once at ten and six times at five, all within the 46 s wait.
        Assert.Equal(1, Regex.Matches(output, "plays music_countdown_time10").Count);
        Assert.Equal(6, Regex.Matches(output, "plays music_countdown_time5").Count);
        Assert.Contains("GameJudgeDestroy", output);
        Assert.Contains("[scene] Hall loaded", output);

        output = TestHost.Run("cita", "wait 0.5\nclick BtnQuit\nwait 0.1\ncall NetManager.Instance().userData.curRoomData.roomid", "--mode watch");
        // Watch mode leaves room 1 before the Hall loads and resets the room id to -1, unlike the
        // online refusal.
        Assert.Contains("[log] leave room 1\n> wait 0.1\n[scene] Hall loaded", output);
        Assert.EndsWith("= -1", output.TrimEnd());
    }

    [Fact]
    public void HeroesAreSetAsideByPlayerCountAndDraftedFromTheCrown()
    {
        // Each of the 30 rounds gives three answers, since InitTableHeroRolesByNum returns none.
        // That is why k moves by 3.
        StringBuilder sb = new StringBuilder("wait 9\n");
        foreach (int n in new[] { 4, 5, 6 })
        {
            for (int i = 0; i < 10; i++)
            {
                sb.Append($"call {Judge}.InitTableHeroRolesByNum({n})\ncall {Judge}.tableData.hideHeroRoles\n");
                sb.Append($"call {Judge}.tableData.showHeroRoles\ncall {Judge}.tableData.heroRoles\n");
            }
        }
        sb.Append($"call {Judge}.GetNextSelectHeroUserid(100004).userid\nset {Judge}.currentCrownPlayerID 100003\n");
        sb.Append($"call {Judge}.GetNextSelectHeroUserid(-1).userid\ncall {Judge}.GetNextSelectHeroUserid(100003).userid");
        string output = TestHost.Run("cita", sb.ToString(), "--mode single --players 4");
        Assert.Contains("[log] #### 玩家(1001)开始选择英雄 ####", output);
        string[] results = Results(output);
        int k = 0;
        foreach (int shown in new[] { 2, 1, 0 })
        {
            for (int i = 0; i < 10; i++, k += 3)
            {
                int[] hide = Ids(results[k]), show = Ids(results[k + 1]), pool = Ids(results[k + 2]);
                Assert.Single(hide);
                Assert.Equal(shown, show.Length);
                Assert.DoesNotContain(4, show);
                // With 4, 5 and 6 players, one hero is hidden, 2, 1 and 0 are shown face up, hero
                // 4 is never shown, and heroes 1..8 are split across the three lists with none
                // missing or repeated.
                Assert.Equal(Enumerable.Range(1, 8), hide.Concat(show).Concat(pool).OrderBy(x => x));
            }
        }
        // After 100004 the draft wraps to 1001. From -1 it starts at the crown holder 100003, and
        // after 100003 it goes to 100004.
        Assert.Equal(new[] { "1001", "100003", "100004" }, results.Skip(k));
    }

    [Fact]
    public void KilledHeroLosesItsTurnButTakesTheCrownAndStolenCoinsGoToTheThief()
    {
        // Seed 3: the player drafts first; the robots then hold heroes 4, 2 and 8 (or 4, 1 and 8).
        string output = TestHost.Run("cita", @"call UnityEngine.Random.InitState(3)
wait 9
click Hero0
wait 0.5
click Hero0/Comfirm
wait 20
click PanelPlayer0/Skills/Skill0
click Target4
click BtnActionStop
wait 40", "--mode single --players 4");
        string round = output.Substring(output.IndexOf("使用技能(1)"));
        // Hero 4's turn start is followed at once by hero 5's, so the killed hero gets no action.
        // The next draft then opens with player 100002.
        Assert.Matches(@"英雄\(4\)开始执行动作 ####\n\[log\] #### 英雄\(5\)", round);
        Assert.Matches(@"选择英雄开始 #### 222\n\[log\] #### 玩家\(100002\)开始选择英雄", round);

        output = TestHost.Run("cita", @"call UnityEngine.Random.InitState(3)
wait 9
click Hero1
wait 0.5
click Hero1/Comfirm
wait 18
click PanelPlayer0/Skills/Skill0
click Target8
click BtnCoinOrCard
click BtnCoin
click BtnActionStop
wait 8
show PanelPlayer0/Coin", "--mode single --players 4");
        Assert.Contains("[log] #### 英雄(8)开始执行动作 ####", output);
        Assert.Contains("Coin text=\"6\"", output);
    }

    [Fact]
    public void BuildingsCostLessWithTheDyeHouseAndBuilding30KeepsBothDrawnCards()
    {
        string output = TestHost.Run("cita", $@"call UnityEngine.Random.InitState(3)
wait 9
set {Judge}.GetPlayerDataByUserid(1001).coin 20
set Cita_Game.Instance().GetPlayerDataByUserid(1001).coin 20
call {Judge}.OnRecvPlayerActionBuildCard(1001, 22)
call {Judge}.OnRecvPlayerActionBuildCard(1001, 23)
call {Judge}.OnRecvPlayerActionBuildCard(1001, 21)
call {Judge}.OnRecvPlayerActionBuildCard(1001, 7)
call {Judge}.GetPlayerDataByUserid(1001).coin
show PanelPlayer0/Coin
call {Judge}.OnRecvPlayerActionBuildCard(1001, 30)
call {Judge}.OnRecvPlayerActionPickCardAskfor(1001)
click PanelSelectCoinOrCardAction/Cards/Card0
call {Judge}.GetPlayerDataByUserid(1001).cards.Count
call {Judge}.tableData.abandonCards.Count
show PanelPlayer0/CardNum", "--mode single --players 4");
        // 22 costs 5, 23 costs 3, then 21 (type 4) costs 5 - 1 and 7 (type 1) its full 3.
        Assert.Equal(new[] { "5", "6", "0" }, Results(output));
        Assert.Contains("Coin text=\"5\"", output);
        Assert.Contains("CardNum text=\"6\"", output);
    }

    [Fact]
    public void ScoresAddBuildingsColoursFinishingAndSpecialBuildings()
    {
        string output = TestHost.Run("cita", $@"wait 9
set {Judge}.firstFinishPlayerID 7
set {Judge}.currentCrownPlayerID 8
call {Judge}.CalulatePlayerScore({{""userid"":7,""coin"":3,""cards"":[2,2],""buildCards"":[1,6,10,14,18,21,24,26,29]}}).totalScore
call {Judge}.CalulatePlayerScore({{""userid"":8,""heroid"":4,""buildCards"":[1,6,10,18,20,11,12]}})", "--mode single --players 4");
        // 30 built + 3 five colours + 4 first + (5 type-4 + 3 coins + 2 cards + 2) = 49; then four colours
        // and 18 make five, a second finisher gets 2, and 20 gives the crown holder 5.
        Assert.Contains("= 49", output);
        // For the second player: 16 + 3 + 0 + 2 + 5 = 26.
        Assert.Contains("buildScore: 16, fiveTypeScore: 3, firstFinishScore: 0, otherFinishScore: 2, specialScore: 5, totalScore: 26, lastHeroid: 4", output);
    }

    private static string[] Results(string output)
    {
        // Takes every whole "= " line in order, using multiline anchors.
        return Regex.Matches(output, @"^= (.*)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();
    }

    private static int[] Ids(string list)
    {
        // Reads every run of digits as one id, so "[1, 2]" gives 1 and 2 and an empty list gives
        // none.
        return Regex.Matches(list, @"\d+").Select(m => int.Parse(m.Value)).ToArray();
    }
}
