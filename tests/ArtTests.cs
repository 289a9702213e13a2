/*
 * Runs the "art" scene through TestHost with a script of timed waits, calls, shows and card plays,
 * then checks the printed output. The money-fly effect, the card flight to the table slots, the
 * audio manager's channels and switches, the canvas fitting and the Alvara player are all checked
 * this way. Lines starting "= " are the answers to calls, and "[audio]" and "[callback]" lines
 * record sounds and reported events. Timings in the scripts add up: each wait moves scene time
 * forward, so an assertion sees only what has happened by then.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class ArtTests
{
    /// <summary>
    /// The play call's arguments are appended to this prefix. The call itself answers "{}", which
    /// is why that is the first answer in the stacking test.
    /// </summary>
    private const string Money = "call {}:Art_AnimMoneyFly.PlayMoneyAnimStart";
    private const string Audio = "call Art_AudioManager.Instance";

    [Fact]
    public void MoneyOverSixtyFliesInThePocketThenPopsUpTheGainAndTellsTheAnimManager()
    {
        string output = TestHost.Run("art", $@"wait 0.1
{Money}(@PanelPlayerLeftTop/Info, @PanelPlayerSelfInfo/Info, 80, @Canvas)
wait 0.5
call Canvas/Anim_Money_Pocket(Clone):Transform.position
wait 2.9
show Canvas/GoldNum(Clone)
wait 3.1
show Canvas");
        // Hops 30 x 1.5 above the start (120, 765); the popup shows at the end after 3.3 s.
        Assert.Contains("= (120, 810, 0)", output);
        Assert.Contains("[audio] Art_AudioManager(Clone) plays Sound_Gold_Get", output);
        Assert.Contains("TextGoldNum text=\"+80W\"", output);
        Assert.Contains("[callback] eventOnAnimFinished()", output);
        // The final show comes after 6.6 s of waits in total. No clone may remain under the canvas
        // by then, so the pocket, the popup and any coins must all destroy themselves.
        Assert.DoesNotContain("(Clone)", output.Substring(output.LastIndexOf("> show Canvas")));
    }

    /// <summary>
    /// Gains of 60 or less are stacked, not flown in the pocket: 37 = 3 tens + 7 singles, and the
    /// singles object sits at Place3, next to the third stack. At 60 = 6 tens + 0 singles, the
    /// singles object stays at Place0 but is inactive, so exactly 60 takes this path and the pocket
    /// needs more than 60.
    /// </summary>
    [Theory]
    [InlineData(37, 3, 7, "Place3", "true")]
    [InlineData(5, 0, 5, "Place0", "true")]
    [InlineData(60, 6, 0, "Place0", "false")]
    public void SmallGainsStackTensAndSinglesWithTheSinglesBesideTheLastStack(int gold, int tens, int ones, string place, string shown)
    {
        string output = TestHost.Run("art", $@"wait 0.1
{Money}(@PanelPlayerRightTop/Info, @PanelPlayerSelfInfo/Info, {gold}, @Canvas)
call Canvas/Anim_Money_X(Clone):Art_AnimMoneyX.transformMoneyX.parent.name
call Canvas/Anim_Money_X(Clone):Art_AnimMoneyX.transformMoneyX.gameObject.activeSelf
show Canvas/Anim_Money_X(Clone)");
        Assert.Equal(new[] { "{}", "\"" + place + "\"", shown }, Answers(output));
        // Stacks of ten are counted by their Money10 sprite lines, and singles by any "Coin" plus
        // one digit.
        Assert.Equal(tens, Regex.Matches(output, "Money10 sprite").Count);
        Assert.Equal(ones, Regex.Matches(output, "Coin\\d sprite").Count);
    }

    [Fact]
    public void LossesAndZeroPlayTheLossSoundAndSameStartAndEndSkipsTheFlight()
    {
        string output = TestHost.Run("art", $@"wait 0.1
{Money}(@PanelPlayerSelfInfo/Info, @PanelPlayerLeftTop/Info, -20, @Canvas)
show Canvas/Anim_Money_X(Clone)
wait 3.4
show Canvas/GoldNum(Clone)
wait 3
{Money}(@PanelPlayerSelfInfo/Info, @PanelPlayerSelfInfo/Info, 0, @Canvas)
show Canvas/GoldNum(Clone)");
        // A loss of 20 flies two stacks of ten.
        Assert.Equal(2, Regex.Matches(output, "Money10 sprite").Count);
        Assert.Contains("TextGoldNum text=\"-20W\"", output);
        // The last "> call" is the second play call, so still covers only the zero-gold run whose
        // start and end panel are the same. Zero counts as a loss: it plays the loss sound and
        // pops "0W", and no Anim_Money object is made.
        string still = output.Substring(output.LastIndexOf("> call"));
        Assert.Contains("plays Sound_Gold_Losed", still);
        Assert.Contains("TextGoldNum text=\"0W\"", still);
        Assert.DoesNotContain("Anim_Money", still);
    }

    [Fact]
    public void OneCardFliesFromThePanelToTheCentreSlotAndReportsThePlayer()
    {
        string output = TestHost.Run("art", @"wait 0.1
playcard PanelPlayerLeftTop 105
show Canvas/HandCard(Clone)
call Canvas/HandCard(Clone)/Card:Transform.localScale
wait 1.3
call PanelTable/CardImage0:Transform.position");
        // Card 105 from the top-left panel is drawn at 0.6 scale. It reports 2 as the player
        // number, while the top-right panel reports 4 in the pair test.
        Assert.Contains("Card sprite=Art_Card_105", output);
        Assert.Contains("= (0.6, 0.6, 1)", output);
        Assert.Contains("[callback] eventOnAnimFinish(2, [105])", output);
        // A single card lands at x 960. In the pair test, the two slots are 120 either side of it:
        // 840 and 1080.
        Assert.Contains("= (960, 600, 0)", output);
    }

    /// <summary>
    /// The reported list keeps the order in which the ids were given. Which id is drawn in the hand
    /// card depends only on the panel: card 3 from the top left, card 112 from the top right,
    /// whatever the order.
    /// </summary>
    [Theory]
    [InlineData("PanelPlayerLeftTop", "112,3", "2, [112, 3]", 3)]
    [InlineData("PanelPlayerLeftTop", "3,112", "2, [3, 112]", 3)]
    [InlineData("PanelPlayerRightTop", "3,112", "4, [3, 112]", 112)]
    [InlineData("PanelPlayerRightTop", "112,3", "4, [112, 3]", 112)]
    public void PairsLandUnionCardRightFromTheLeftAndLeftFromTheRight(string panel, string ids, string reported, int leftCard)
    {
        string output = TestHost.Run("art", $@"wait 0.1
playcard {panel} {ids}
show Canvas/HandCard(Clone)
wait 1.5
call PanelTable/CardImage0:Transform.position
call PanelTable/CardImage1:Transform.position");
        Assert.Contains("Card sprite=Art_Card_" + leftCard, output);
        Assert.Contains("[callback] eventOnAnimFinish(" + reported + ")", output);
        Assert.Contains("= (840, 600, 0)", output);
        Assert.Contains("= (1080, 600, 0)", output);
    }

    [Fact]
    public void AudioManagerPlaysEachChannelOnItsOwnSourceAndStopsThemAll()
    {
        string output = TestHost.Run("art", $@"wait 0.1
{Audio}.PlayGameSound(""Sound_Btn_HitCard"")
{Audio}.PlayAnimSound(""Sound_Handout_Card"")
{Audio}.PlayBackGroundSound()
{Audio}.PlayMusicGiveUp()
show Art_AudioManager(Clone)
{Audio}.StopAllSound()
show Art_AudioManager(Clone)");
        // The give-up sound may be either of two clips ending in 0 or 1. The regex accepts both,
        // and the four sources must be listed in this order, each still playing.
        Assert.Matches("audio=Sound_Btn_HitCard playing audio=Sound_Handout_Card playing audio=Music_Bg playing audio=Sound_Btn_GiveUp[01] playing", output);
        Assert.DoesNotContain("playing", output.Substring(output.LastIndexOf("> show")));
    }

    [Fact]
    public void BidTypeSoundFollowsTheLandSoundAfterOneAndAHalfSecondsUnlessItHasNoClip()
    {
        // The first call is at 0.1 s. The follow-up sound has not played after 1.4 s more but has
        // played by 1.6 s, so it comes 1.5 s after the land sound. Bid type 6 gives no follow-up,
        // even after 2 s.
        string output = TestHost.Run("art", $@"wait 0.1
{Audio}.PlayMusicBidType(3, 5)
wait 1.4
wait 0.2
{Audio}.PlayMusicBidType(0, 6)
wait 2");
        const string A = "[audio] Art_AudioManager(Clone) plays ";
        Assert.Equal(new[] { "> wait 0.1", A + "Soun_Land3", "> wait 1.4", "> wait 0.2", A + "Sound_BidType_Union", A + "Soun_Land0", "> wait 2" },
            output.Split('\n').Where(l => l.StartsWith("[audio]") || l.StartsWith("> wait")).ToArray());
    }

    [Fact]
    public void SoundSwitchSilencesEffectsAndMusicSwitchTheBackgroundMusic()
    {
        string output = TestHost.Run("art", $@"wait 0.1
set NetManager.Instance().userData.audioSwitcher false
{Audio}.PlayGameSound(""Sound_Btn_HitCard"")
{Audio}.PlayAnimSound(""Sound_Handout_Card"")
{Audio}.PlayMusicBidPrice()
{Audio}.PlayBackGroundSound()
set NetManager.Instance().userData.musicSwitcher false
{Audio}.PlayBackGroundSound()");
        // With audioSwitcher off, the effect, animation and bid-price sounds all stay silent, but
        // background music still plays once. Only musicSwitcher stops the second background call.
        Assert.Equal(new[] { "[audio] Art_AudioManager(Clone) plays Music_Bg" }, output.Split('\n').Where(l => l.StartsWith("[audio]")).ToArray());
    }

    [Fact]
    public void CanvasFitsLandscapeAndNotchShiftsAddUpWhileTheSelfInsetStays()
    {
        // FitiPhoneX is called twice on purpose. The panel anchored positions show that its shifts
        // add up over calls, while the self panel's offsetMin comes out the same (25, 0) as after
        // one call.
        string output = TestHost.Run("art", @"call Screen.orientation
call Screen.sleepTimeout
call Application.runInBackground
call Canvas:CanvasScaler.matchWidthOrHeight
call Art_FitScene.FitiPhoneX(@Canvas)
call Art_FitScene.FitiPhoneX(@Canvas)
call Canvas/RoomTitile/BtnBcak:RectTransform.anchoredPosition
call Canvas/PanelPlayerLeftTop:RectTransform.anchoredPosition
call Canvas/PanelPlayerLeftDown:RectTransform.anchoredPosition
call Canvas/PanelPlayerRightTop:RectTransform.anchoredPosition
call Canvas/PanelPlayerSelfInfo:RectTransform.offsetMin");
        // -1 for sleepTimeout is Unity's NeverSleep value. The canvas scaler matches on height
        // (1).
        Assert.Equal(new[] { "LandscapeLeft", "-1", "true", "1", "(-550, 0)", "(-510, 150)", "(-510, -100)", "(560, 150)", "(25, 0)" }, Answers(output));
    }

    [Fact]
    public void AlvaraPlayerMutesWhileSoundIsOffOrThePlayerSpeaks()
    {
        string output = TestHost.Run("alvara", @"wait 0.1
play 0
set NetManager.Instance().userData.audioSwitcher false
wait 0.1
play 1
set NetManager.Instance().userData.audioSwitcher true
set NetManager.Instance().userData.rtmpSpeaking true
wait 0.1
show AlvaraAudioPlayer
set NetManager.Instance().userData.rtmpSpeaking false
wait 0.1
play 2");
        // The trailing newline ensures this line carries no "(muted)" suffix.
        Assert.Contains("plays AlvaraSound0\n", output);
        Assert.Contains("plays AlvaraSound1 (muted)", output);
        // Turning audioSwitcher back on is not enough while rtmpSpeaking is true, so the clip
        // playing at this point is still muted.
        Assert.Contains("audio=AlvaraSound1 playing muted", output);
        Assert.Contains("plays AlvaraSound2\n", output);
    }

    [Fact]
    public void AlvaraPlayerStartsMutedWhenTheStoredSoundSwitchIsOff()
    {
        // Preferences written by one run are read by the next, so the first run stores the switch
        // off. The second run shows the player muted with no clip ("-"), then stores the switch
        // back on so later runs start with sound.
        TestHost.Run("alvara", "pref audioSwitcher 0");
        string output = TestHost.Run("alvara", "show AlvaraAudioPlayer\npref audioSwitcher 1");
        Assert.Contains("audio=- muted", output);
    }

    /// <summary>
    /// Keeps every answer line in output order with the "= " prefix and any trailing "\r" removed.
    /// Calls to void methods print no answer, so the indices line up only with calls that return
    /// something.
    /// </summary>
    private static string[] Answers(string output)
    {
        return output.Split('\n').Where(l => l.StartsWith("= ")).Select(l => l.Substring(2).Trim()).ToArray();
    }
}
