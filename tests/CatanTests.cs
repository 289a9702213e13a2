/*
 * Drives the "catan" scene's buy, choose and use-card views and its map through TestHost scripts
 * of calls, clicks, sets, shows, waits and touches. Each test reads the "[callback]" lines and the
 * "= " answers. The callbacks number the resources wood 1, brick 2, sheep 3, rice 4 and stone 5.
 * Most tests reopen a view with PrepareView before clicking it, because the views start from the
 * seat-0 holdings set up in the scene.
 */
using Xunit;

// The catan scene: seat 0 holds wood 12, brick 2, sheep 3, rice 1, stone 4, reaches ports 2
// (brick 2:1) and 6 (any 3:1), and six cards: knight, road(unusable), harvest, monopoly,
// point(unusable), knight.
public class CatanTests
{
    private const string Buy = "BuyView:CatanIsland.ViewBuyResourceControl";
    private const string Choose = "ChooseView:CatanIsland.ViewChooseResourcesControl";
    private const string Cards = "CardsView:CatanIsland.ViewUseCardControl";

    [Fact]
    public void TradeTakesAPayTypeAtThePortRateAndABuyType()
    {
        // Rice is refused as a pay type because one held is below its 3:1 rate, so no choice row
        // opens. Wood trades at 3:1 through port 6. Brick then replaces it at the 2:1 brick port.
        // Sure stays off until a bank type is picked, and stone then reports buy type 5 paid with
        // brick twice.
        string output = TestHost.Run("catan", "call " + Buy + @".PrepareView()
show BuyView/Ports
click BuyView/Own/rice
show BuyView/OwnChoice
click BuyView/Own/wood
show BuyView/Percent
click BuyView/Own/brick
show BuyView/Own/wood
click BuyView/Sure
click BuyView/Bank/stone
click BuyView/Sure
show BuyView/Sure");
        Assert.Contains("port_wood (inactive)", output);
        Assert.Contains("port_brick sprite", output);
        Assert.Contains("OwnChoice (inactive)", output);
        Assert.Contains("Percent text=\"3:1\"", output);
        // The wood count shown after switching to brick is its full 12 again, so the previous pay
        // type's count is given back.
        Assert.Contains("text=\"12\"", output);
        Assert.Contains("BuyView/Sure is not interactable", output);
        Assert.Contains("[callback] sureBtnClickCallback(5, [2, 2])", output);
        Assert.EndsWith("Sure [button off]\n", output.Replace("\r", ""));
    }

    [Fact]
    public void PayNumIsTheBestPortRateOrMinusOne()
    {
        string call = "call Game:CatanIsland.GameControl.JudgeBuyResourcePayNum";
        // (0, 2) brick gives the 2:1 port, (0, 1) wood the 3:1 port, and (0, 4) rice -1, since one
        // rice cannot cover 3. With no ports, wood falls to the 4:1 bank rate, and sheep gives -1
        // because 3 held is below 4.
        string output = TestHost.Run("catan", call + @"(0, 2)
" + call + @"(0, 1)
" + call + @"(0, 4)
set Player0:CatanIsland.CatanPlayerControl.reachPorts []
" + call + @"(0, 1)
" + call + "(0, 3)");
        Assert.Equal(new[] { "2", "3", "-1", "4", "-1" }, Results(output));
    }

    [Fact]
    public void ChooseReportsTheChosenTypesInEachMode()
    {
        // Sure closes the view, so it is reactivated before each new PrepareView. The view is left
        // at its defaults for type 1 and set to chooseType 2 with one pick, then type 3 with two.
        string output = TestHost.Run("catan", "call " + Choose + @".PrepareView()
click ChooseView/Have/wood
click ChooseView/Have/rice
click ChooseView/Have/stone
click ChooseView/Sure
call ChooseView:Transform.gameObject.SetActive(true)
set " + Choose + @".chooseType 2
set " + Choose + @".chooseMax 1
call " + Choose + @".PrepareView()
show ChooseView/Info
click ChooseView/Have/sheep
click ChooseView/Sure
call ChooseView:Transform.gameObject.SetActive(true)
set " + Choose + @".chooseType 3
set " + Choose + @".chooseMax 2
call " + Choose + @".PrepareView()
show ChooseView/Titles
click ChooseView/Have/brick
click ChooseView/Have/brick
click ChooseView/Sure
show ChooseView/Have/brick");
        Assert.Contains("[callback] sureBtnClickCallback(1, [1, 4, 5])", output);
        Assert.Contains("Info text=\"垄断\"", output);
        Assert.Contains("[callback] sureBtnClickCallback(2, [3])", output);
        Assert.Contains("title_discard (inactive)", output);
        // In type 3 the same resource may be chosen twice, and the report lists brick (2) once per
        // pick.
        Assert.Contains("[callback] sureBtnClickCallback(3, [2, 2])", output);
        // Harvest took nothing from the player, so closing leaves the held row empty.
        Assert.EndsWith("Num text=\"0\"\n", output.Replace("\r", ""));
    }

    [Fact]
    public void DiscardStopsAtTheLimitAndAtWhatIsHeldAndCancelRestores()
    {
        // Rice: one held, so the second pick is refused; wood past the limit of 3 too.
        string output = TestHost.Run("catan", "call " + Choose + @".PrepareView()
click ChooseView/Have/rice
click ChooseView/Have/rice
click ChooseView/Have/wood
click ChooseView/Have/wood
click ChooseView/Have/wood
show ChooseView/Have/wood
show ChooseView/Sure
click ChooseView/Chosen/wood
show ChooseView/Sure
click ChooseView/Cancel
wait 0.3
show ChooseView/Have
show ChooseView/Chosen");
        // After 1 rice and 2 wood the limit of 3 is reached, so the third wood click is refused
        // and wood shows 12 - 2 = 10.
        Assert.Contains("Num text=\"10\"", output);
        Assert.Contains("Sure [button]", output);
        Assert.Contains("Sure [button off]", output);
        // Cancel is checked 0.3 s later. Both held counts must be back and all five chosen slots
        // hidden again.
        string after = output.Substring(output.IndexOf("> show ChooseView/Have\n"));
        Assert.Contains("text=\"12\"", after);
        Assert.Contains("text=\"1\"", after);
        Assert.Equal(5, Count(after, "(inactive) sprite"));
    }

    [Fact]
    public void CardsMoveAndSureReportsAUsableCardsIndex()
    {
        // The view opens on card 0, so Left is refused. One Right reaches card 1, the unusable
        // road, so Sure is off. One more reaches the harvest card, and Sure reports its index 2.
        string output = TestHost.Run("catan", "call " + Cards + @".PrepareView()
click CardsView/Left
click CardsView/Right
show CardsView/Sure
click CardsView/Right
click CardsView/Sure");
        Assert.Contains("CardsView/Left is not interactable", output);
        Assert.Contains("Sure [button off]", output);
        Assert.Contains("[callback] sureBtnClickCallback(2)", output);
    }

    [Fact]
    public void CarouselShiftsCardsThroughItsSlotsAndQueues()
    {
        string output = TestHost.Run("catan", "call " + Cards + @".PrepareView()
click CardsView/Right
click CardsView/Right
click CardsView/Right
click CardsView/Right
click CardsView/Right
wait 0.3
show CardsView
call CardsView/Slots/Slot2/UseCard(Clone):Transform.localScale
click CardsView/Left
show CardsView/Slots/Slot4
set Game:CatanIsland.GameControl.turnSeat 1
click CardsView/Left
show CardsView/Sure");
        // Five moves right: cards 2..5 in slots 0..3, knight and road queued hidden on the left.
        Assert.Contains("Slot0\n      UseCard(Clone) sprite=card_harvest", output.Replace("\r", ""));
        Assert.Contains("Slot3\n      UseCard(Clone) sprite=card_knight", output.Replace("\r", ""));
        // After five moves the last card is reached, so Right is disabled. The two queued cards
        // are the only inactive UseCard objects.
        Assert.Contains("Right [button off]", output);
        Assert.Equal(2, Count(output, "UseCard(Clone) (inactive)"));
        Assert.Contains("= (0.85, 0.85, 1)", output);
        Assert.Contains("Slot4\n  UseCard(Clone) sprite=card_knight", output.Replace("\r", ""));
        Assert.EndsWith("Sure [button off]\n", output.Replace("\r", ""));
    }

    [Fact]
    public void BoardTapsHighlightsAndResets()
    {
        // ShowTag(true) needs 0.25 s before the tag shows highlighted at scale 0.85.
        // ShowTag(false) sets the scale straight back to 1, with no wait.
        string output = TestHost.Run("catan", @"click Map/Road1
call Map/Pice1:PiceCoontrol.ShowTag(true)
wait 0.25
show Map/Tags/PiceTag1
call Map/Tags/PiceTag1:Transform.localScale
call Map/Pice1:PiceCoontrol.ShowTag(false)
call Map/Tags/PiceTag1:Transform.localScale
show Map/Pice1
call Map/Pice1:PiceCoontrol.ResetPiceControl()
call Map/Road1:RoadControl.ResetRoadControl()
show Map/Pice1
show Map/Road1
click Map/Pice1
click Map/Road1");
        Assert.Contains("[callback] clickRoadCallback(Road1, seat 0)", output);
        Assert.Contains("PiceTag1 sprite=highlight", output);
        Assert.Equal(new[] { "(0.85, 0.85, 0.85)", "(1, 1, 1)" }, Results(output));
        string reset = output.Substring(output.IndexOf("ResetPiceControl"));
        Assert.Contains("Robber", output);
        // Both resets remove the pieces placed on the board: the Robber and the RoadPiece are gone
        // after them. Clicks then report the empty values num 0 and seat -1.
        Assert.DoesNotContain("Robber", reset);
        Assert.DoesNotContain("RoadPiece", reset);
        Assert.Contains("[callback] clickBuildCallback(Pice1, num 0)", output);
        Assert.Contains("[callback] clickRoadCallback(Road1, seat -1)", output);
    }

    [Fact]
    public void MapPansZoomsAndMoves()
    {
        // Three calls are made but only two answers are expected, since MoveToPosition returns
        // nothing. isOpen false comes before the last drag.
        string output = TestHost.Run("catan", @"touch 100 100 600 300
touch 0 0 0 0 300 0 10 0
touch 0 0 0 0 500 0 10 0
call Map:Transform.localScale
call MapScaler:MapScaler.MoveToPosition((-1,2))
set MapScaler:MapScaler.isOpen false
touch 100 100 600 0
call Map:Transform.position");
        Assert.Equal(new[] { "(1.2, 1.2, 1)", "(1, 3, 0)" }, Results(output));
    }

    [Fact]
    public void MapClampsItsPositionAndScale()
    {
        // At scale 2 a 1500 px drag moves 10 units: past both ranges (x -4..4, y -3..3).
        string output = TestHost.Run("catan", @"touch 0 0 0 0 300 0 10 0
touch 0 0 0 0 2000 0 10 0
call Map:Transform.localScale
touch 100 100 1500 -1500
call Map:Transform.position
touch 100 100 -3000 3000
call Map:Transform.position
touch 0 0 0 0 1600 0 10 0
touch 0 0 0 0 10 0 10 0
call Map:Transform.localScale");
        // Scale is held between 0.5 and 2: a wide spread stops at 2, and a nearly closed pinch
        // stops at 0.5.
        Assert.Equal(new[] { "(2, 2, 1)", "(4, -3, 0)", "(-4, 3, 0)", "(0.5, 0.5, 1)" }, Results(output));
    }

    private static string[] Results(string output)
    {
        // Keeps the text after "= " on each answer line, after dropping "\r" so Windows line ends
        // compare the same.
        return System.Array.ConvertAll(System.Array.FindAll(output.Replace("\r", "").Split('\n'), l => l.StartsWith("= ")), l => l.Substring(2));
    }

    /// <summary>
    /// Counts non-overlapping occurrences by how much the text shrinks. For example, two matches of
    /// a 16-character part shorten it by 32, and 32 / 16 = 2.
    /// </summary>
    private static int Count(string text, string part)
    {
        return (text.Length - text.Replace(part, "").Length) / part.Length;
    }
}
