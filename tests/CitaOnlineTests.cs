/*
 * Runs the "cita" scene in online, watch and single modes against a GameHallServer started for
 * each test. It checks what reaches the game server's log and what the scene prints. The
 * constructor picks a free game port and passes it to the scene through the GAMEHALL_GAME_SERVER
 * environment variable before starting the server, so TestHost.Run connects there. xUnit builds a
 * new instance for each test and calls Dispose after it, so each test gets its own server and log,
 * and it is stopped at the end.
 */
using System;
using System.IO;
using Xunit;

public class CitaOnlineTests : IDisposable
{
    // The game server's part the stand-in doesn't play: the game starts, the player chooses and acts.
    private const string Start = "call Cita_Game.Instance().OnRecvInitGameInfo([{\"userid\":1001,\"nickName\":\"玩家\",\"seatNum\":0,\"coin\":6,\"cards\":[3,5]},"
        + "{\"userid\":1002,\"nickName\":\"玩家2\",\"seatNum\":1}], {\"heroRoles\":[1,2,3,4,5,6,7],\"hideHeroRoles\":[8]})\nwait 3\n";

    /// <summary>
    /// Everything the server receives is written here, and AssertServerGot searches it.
    /// </summary>
    private StringWriter serverLog = new StringWriter();
    private GameHallServer server;

    public CitaOnlineTests()
    {
        int gamePort = TestHost.FreePort();
        Environment.SetEnvironmentVariable("GAMEHALL_GAME_SERVER", "127.0.0.1:" + gamePort);
        server = GameHallServer.Start(TestHost.FreePort(), gamePort, serverLog);
    }

    public void Dispose()
    {
        server.Stop();
    }

    private void AssertServerGot(string part)
    {
        TestHost.AssertPrinted(serverLog, part);
    }

    [Fact]
    public void EachOnlineActionReachesTheGameServer()
    {
        // The ids follow from Start. Hero3 is index 3 of heroRoles [1..7], so hero 4. Card1 of the
        // offered [9, 10] is 10. Hand card 0 is card 3 of the dealt [3, 5]. Skill0 for hero 4
        // sends skill 5. The OnRecv calls play the server's replies between the clicks.
        TestHost.Run("cita", Start + @"call Cita_Game.Instance().OnRecvSelectHeroRoleStart(1001, 30, false)
wait 3
click Hero3
wait 0.5
click Hero3/Comfirm
call Cita_Game.Instance().OnRecvSelectHeroRoleComplete(1001, 4, true)
call Cita_Game.Instance().OnRecvPlayerActionStart(4, 30)
click BtnCoinOrCard
click BtnCoin
click BtnCoinOrCard
click BtnCard
call Cita_Game.Instance().OnRecvPlayerActionPickCardAskfor(1001, [9,10])
click PanelSelectCoinOrCardAction/Cards/Card1
click Skill0
hand 0 click
click BtnBuildCard
click BtnActionStop", "--mode online --players 2");
        foreach (string part in new[] { "\"SelectHeroRoleComplete\",\"data\":{\"heroid\":4}", "\"PlayerActionPickCoin\"", "\"PlayerActionPickCardAskfor\"",
            "\"PlayerActionPickCardComplete\",\"data\":{\"cardid\":10}", "\"PlayerActionUseSkill\",\"data\":{\"skillid\":5,",
            "\"PlayerActionBuildCard\",\"data\":{\"cardid\":3}", "\"PlayerActionComplete\",\"data\":{\"heroid\":4}" })
        {
            // Each action is sent as a "cita" command, with its name right after "action".
            AssertServerGot("{\"cmd\":\"cita\",\"action\":" + part);
        }
    }

    [Fact]
    public void QuitIsRefusedOnlineAndWatchersLeaveThroughTheGameServer()
    {
        // Online, the quit is refused with a message and the room id stays 1. In watch mode, the
        // same click leaves through the server with a leaveroom command and returns to the Hall.
        string output = TestHost.Run("cita", "wait 0.5\nclick BtnQuit\nwait 0.1\nshow MessageDlg\ncall NetManager.Instance().userData.curRoomData.roomid", "--mode online");
        Assert.Contains("Text text=\"您正在游戏中不能退出游戏！\"", output);
        Assert.DoesNotContain("[scene] Hall", output);
        Assert.EndsWith("= 1", output.TrimEnd());

        output = TestHost.Run("cita", "wait 0.5\nclick BtnQuit\nwait 0.1", "--mode watch");
        Assert.Contains("[scene] Hall loaded", output);
        AssertServerGot("{\"cmd\":\"leaveroom\",\"userid\":1001,\"roomid\":1}");
    }

    [Fact]
    public void MicAndSpeakerSwitchOnlineOnlyAndMembersShowTheirSpeaking()
    {
        string output = TestHost.Run("cita", Start + @"click BtnMic
click BtnSpeaker
show PanelVoice
call NetManager.Instance().userData.rtmpSpeaking
click BtnMic
click BtnSpeaker
show PanelVoice
call NetManager.Instance().userData.rtmpSpeaking
call VoiceSdk.VoiceService.Instance().MemberSpeaks(1, true)
wait 0.1
show PanelPlayer1/Speaking
call VoiceSdk.VoiceService.Instance().MemberSpeaks(1, false)
wait 0.1
show PanelPlayer1/Speaking", "--mode online --players 2");
        // The lines must follow each other exactly: opening the mic, then the button sound, then
        // closing the speaker. rtmpSpeaking follows the mic state.
        Assert.Contains("[voice] mic open\n> click BtnSpeaker\n[audio] AudioManager plays music_button_common\n[voice] speaker closed", output);
        Assert.Contains("BtnMic sprite=mic_on [button]\n  BtnSpeaker sprite=speaker_off [button]\n> call NetManager.Instance().userData.rtmpSpeaking\n= true", output);
        Assert.Contains("BtnMic sprite=mic_off [button]\n  BtnSpeaker sprite=speaker_on [button]\n> call NetManager.Instance().userData.rtmpSpeaking\n= false", output);
        // MemberSpeaks for seat 1 shows that seat's Speaking mark within 0.1 s, and the false call
        // hides it again.
        Assert.Contains("wait 0.1\n> show PanelPlayer1/Speaking\nSpeaking\n", output);
        Assert.EndsWith("Speaking (inactive)", output.TrimEnd());

        // Single mode refuses voice with a message: the mic stays off and nothing "[voice] mic" is
        // printed.
        output = TestHost.Run("cita", "wait 0.5\nclick BtnMic\nshow MessageDlg\nshow PanelVoice", "--mode single");
        Assert.Contains("Text text=\"对不起，您不能启用语音功能。\"", output);
        Assert.Contains("BtnMic sprite=mic_off", output);
        Assert.DoesNotContain("[voice] mic", output);
    }

    [Fact]
    public void TheServersKillIsPlayedAndTheKilledHeroDoesNotAct()
    {
        // Seat 0 holds hero 1 and seat 1 hero 4. After the server's kill of hero 4, Skill0 is off.
        // When hero 4's turn starts, the message names the seat-1 player by the nickname given in
        // Start.
        string output = TestHost.Run("cita", Start + @"call Cita_Game.Instance().OnRecvSelectHeroRoleComplete(1001, 1, false)
call Cita_Game.Instance().OnRecvSelectHeroRoleComplete(1002, 4, true)
call Cita_Game.Instance().OnRecvPlayerActionStart(1, 30)
call Cita_Game.Instance().OnRecvPlayerActionUseSkill(1001, {""skillid"":1,""targetHeroid"":4}, {""coin"":0})
show Skill0
wait 2
call Cita_Game.Instance().OnRecvPlayerActionStart(4, 30)
wait 0.1
show MessageDlg", "--mode online --players 2");
        Assert.Contains("Skill0 [button off]", output);
        Assert.Contains("Text text=\"4号英雄被刺杀, 玩家2本回合不能行动\"", output);
    }
}
