/*
 * Sets fields on the mrjack game manager through the host and reads the UI back. The checks show
 * the manager passing each state change on to the block layer, the end-round button, the list
 * titles and the caps. Answers keeps only the "= " lines, so each expected array holds one value
 * per call probe, in script order.
 */
using System.Linq;
using Xunit;

public class MrJackTests
{
    /// <summary>
    /// Path of the game manager singleton, used by every set and call.
    /// </summary>
    private const string M = "MrJack_GameDefaultManager.Instance";
    /// <summary>
    /// Probe for whether the end-round button can be pressed.
    /// </summary>
    private const string Btn = "call EndRoundBtn:Button.interactable";

    [Fact]
    public void StateManagerDrivesBlockLayerEndRoundTitlesAndCaps()
    {
        // Canoperate 0 shows the block layer and 1 hides it. Starting a new round clears both
        // round flags.
        string output = TestHost.Run("mrjack", $@"set {M}.Canoperate 0
call L_Canoperate:Image.gameObject.activeSelf
set {M}.Canoperate 1
call L_Canoperate:Image.gameObject.activeSelf
set {M}.RoleChessAlreadyMoved true
set {M}.RoleSkillAlreadyUsed true
{Btn}
set {M}.Player_CMD CMD.jack_choose_firstcard
call RoleCardList/Title:Text.text
set {M}.GoodlayCallRole true
call cap0:Image.raycastTarget
set {M}.CurrentRound 1
call {M}.RoleChessAlreadyMoved
call {M}.RoleSkillAlreadyUsed");
        Assert.Equal(new[] { "true", "false", "true", "\"杰克选择第一张角色牌\"", "false", "false", "false" }, Answers(output));
    }

    [Fact]
    public void EndRoundNeedsBothFlagsInEitherOrderAndNeverUnderTheMask()
    {
        // Skill first, then the move; after the round change one flag alone is not enough; with the
        // mask showing both flags leave the button off.
        string output = TestHost.Run("mrjack", $@"set {M}.RoleSkillAlreadyUsed true
{Btn}
set {M}.RoleChessAlreadyMoved true
{Btn}
set {M}.CurrentRound 1
set EndRoundBtn:Button.interactable false
set {M}.RoleChessAlreadyMoved true
{Btn}
set {M}.CurrentRound 2
call MrJack_PanelMainUIController.Instance.PanelMask.SetActive(true)
set {M}.RoleChessAlreadyMoved true
set {M}.RoleSkillAlreadyUsed true
{Btn}");
        Assert.Equal(new[] { "false", "true", "false", "false" }, Answers(output));
    }

    [Fact]
    public void EachChoiceCommandTitlesItsListAndOtherCommandsLeaveTitles()
    {
        string output = TestHost.Run("mrjack", $@"set {M}.Player_CMD CMD.detective_choose_firstcard
call RoleCardList/Title:Text.text
set {M}.Player_CMD CMD.detective_choose_secondcard
call RoleCardList/Title:Text.text
set {M}.Player_CMD CMD.jack_choose_secondcard
call RoleCardList/Title:Text.text
set {M}.Player_CMD CMD.holmes_choose_innocent
call InnocentCardList/Title:Text.text
call RoleCardList/Title:Text.text
set {M}.Player_CMD CMD.jack_choose_card
call RoleCardList/Title:Text.text
call InnocentCardList/Title:Text.text");
        // holmes_choose_innocent titles only the innocent list. jack_choose_card changes neither
        // title, so both keep their last text.
        Assert.Equal(new[] { "\"警探选择第一张角色牌\"", "\"警探选择第二张角色牌\"", "\"杰克选择第二张角色牌\"",
            "\"福尔摩斯抽取一张无辜者牌\"", "\"杰克选择第二张角色牌\"", "\"杰克选择第二张角色牌\"", "\"福尔摩斯抽取一张无辜者牌\"" }, Answers(output));
    }

    [Fact]
    public void GoodlayCallSwitchesOnlyTheTwoCaps()
    {
        string output = TestHost.Run("mrjack", $@"set {M}.GoodlayCallRole true
call cap0:Image.raycastTarget
call cap1:Image.raycastTarget
call Holmes:Image.raycastTarget
set {M}.GoodlayCallRole false
call cap0:Image.raycastTarget
call cap1:Image.raycastTarget");
        // Only cap0 and cap1 follow GoodlayCallRole; the Holmes image keeps its raycast target.
        Assert.Equal(new[] { "false", "false", "true", "true", "true" }, Answers(output));
    }

    /// <summary>What the probes returned, in order; any error fails the test.</summary>
    private static string[] Answers(string output)
    {
        Assert.DoesNotContain("[error]", output);
        // Carriage returns are trimmed so the answers compare equal on CRLF output.
        return output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.StartsWith("= ")).Select(l => l.Substring(2)).ToArray();
    }
}
