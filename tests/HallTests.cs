using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class HallTests : IDisposable
{
    private const string Account = "call UnityEngine.PlayerPrefs.DeleteAll()\npref account 13800000001\npref password 123456\npref logintype phone\n";

    private StringWriter serverLog = new StringWriter();
    private GameHallServer server;

    public void Dispose()
    {
        if (server != null) server.Stop();
    }

    private static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>Points the client at a fresh server stand-in on free ports (or at nothing, when down).</summary>
    private void Serve(int webPort, bool up = true)
    {
        int gamePort = FreePort();
        Environment.SetEnvironmentVariable("GAMEHALL_WEB_URL", "http://127.0.0.1:" + webPort + "/");
        Environment.SetEnvironmentVariable("GAMEHALL_GAME_SERVER", "127.0.0.1:" + gamePort);
        if (up) server = GameHallServer.Start(webPort, gamePort, serverLog);
    }

    private string Run(string scene, string commands)
    {
        Serve(FreePort());
        return TestHost.Run(scene, commands);
    }

    /// <summary>The game server prints from its own thread: waits a moment for the line.</summary>
    private void AssertServerGot(string part)
    {
        for (int i = 0; i < 50 && !serverLog.ToString().Contains(part); i++) Thread.Sleep(40);
        Assert.Contains(part, serverLog.ToString());
    }

    private static int Count(string text, string part)
    {
        return (text.Length - text.Replace(part, "").Length) / part.Length;
    }

    // ---------------------------------------------------------------- splash

    [Fact]
    public void SplashShowsThePictureLogsInAndLoadsLoginAfterTheDelay()
    {
        string output = Run("splash", Account + "wait 3\nshow Canvas\ncall NetManager.Instance().userData.nickname\nwait 0.2\n"
            + "call UnityEngine.SceneManagement.SceneManager.LoadScene(\"Splash\")\nwait 0.5");
        Assert.Contains("Splash sprite=welcome <SplashCtrl>", output);
        Assert.Contains("ReloadButton (inactive)", output);
        Assert.Contains("= \"小明\"", output);
        Assert.True(output.IndexOf("[scene] Login loaded") > output.IndexOf("> wait 0.2"));
        Assert.Equal(1, Count(output, "[answers] Download {channel=official}"));
    }

    [Fact]
    public void SplashGoesOnToLoginWithoutAccountOrWithAWrongPassword()
    {
        string output = Run("splash", "call UnityEngine.PlayerPrefs.DeleteAll()\nwait 3.2\n"
            + "pref account 13800000001\npref password 999\npref logintype phone\n"
            + "call UnityEngine.SceneManagement.SceneManager.LoadScene(\"Splash\")\nwait 3.3\ncall NetManager.Instance().userData.userid");
        Assert.Equal(2, Count(output, "[scene] Login loaded"));
        Assert.Equal(1, Count(serverLog.ToString(), "[web] login "));
        Assert.Contains("密码错误", serverLog.ToString());
        Assert.Contains("= -1", output);
    }

    [Fact]
    public void SplashShowsReloadWhenTheServerIsDownAndReloadFetchesAgain()
    {
        int port = FreePort();
        Serve(port, false);
        StringWriter output = new StringWriter();
        UnityEngine.PlayerPrefs.Reload();
        HostSession session = HostSession.Start("splash", new HostOptions(), output);
        session.Run("wait 1");
        session.Run("show Canvas");
        Serve(port);
        session.Run("click Splash/ReloadButton");
        session.Run("wait 1");
        session.Run("show Canvas");
        string[] shows = output.ToString().Split("> show Canvas");
        Assert.Contains("ReloadButton [button]", shows[1]);
        Assert.Contains("Splash sprite=welcome", shows[2]);
        Assert.Contains("ReloadButton (inactive)", shows[2]);
    }

    // ---------------------------------------------------------------- push

    private const string Invite = "push click description=\"小明邀你玩城堡\" pushtype=1001 gameid=5 roomid=1203 inviteid=77 password=0\n";
    private const string RoomOpen = "push pass description=\"房间已开启\" pushtype=1002 gameid=5 roomid=1300 password=0\n";
    private const string Report = "push click pushtype=3002 reportTxt=\"举报已消除\"\n";

    [Fact]
    public void PushRegistersBindsTheAccountAndOpensAnInviteInLogin()
    {
        string output = Run("splash", Account + "wait 1\n" + Invite + "call NetManager.Instance().userData.pushData.roomid\nwait 3\n"
            + Invite + "show Canvas/UIRoot/PopWindow\nclick ReceiveInviteDlg/ButtonAccept\ncall UnityEngine.PlayerPrefs.GetString(\"XLMiPushAccount\")");
        Assert.Contains("[mipush] setAlias \"device-0001\"", output);
        Assert.Contains("[mipush] setAccount \"10001\"", output);
        Assert.Contains("= \"1203\"", output);
        Assert.Contains("TextMessage text=\"小明邀你玩城堡\"", output);
        Assert.EndsWith("= \"10001\"", output.Trim());
        AssertServerGot("{\"cmd\":\"joinroom\",\"userid\":10001,\"gameid\":5,\"roomid\":1203,\"password\":\"0\"}");
    }

    [Fact]
    public void PushUnbindsOnlyAnAccountItBoundBefore()
    {
        string output = Run("splash", Account + "wait 1.5\ncall UnityEngine.SceneManagement.SceneManager.LoadScene(\"Splash\")\nwait 1");
        Assert.DoesNotContain("unsetAccount \"\"", output);
        Assert.Contains("[mipush] unsetAccount \"10001\"", output);
    }

    [Fact]
    public void PushKeepsAnInviteWhenLoggedOutAndShowsNoDialogInAGame()
    {
        string output = Run("splash", "call UnityEngine.PlayerPrefs.DeleteAll()\nwait 3.2\n" + Invite + Report
            + "call NetManager.Instance().userData.pushData.inviteid\nset NetManager.Instance().userData.userid 10001\n"
            + "set NetManager.Instance().userData.bIsPlaying true\n" + Invite + RoomOpen + Report
            + "call NetManager.Instance().userData.pushData\nshow\nset NetManager.Instance().userData.bIsPlaying false\n" + RoomOpen + Report + "show\n"
            + "call UnityEngine.SceneManagement.SceneManager.LoadScene(\"stones\")\nwait 0.1\n" + Invite + "show ReceiveInviteDlg");
        Assert.Contains("= \"77\"", output);
        Assert.Contains("= null", output);
        string[] parts = output.Split("> set NetManager.Instance().userData.bIsPlaying false");
        Assert.DoesNotContain("ConfirmDlg", parts[0]);
        Assert.DoesNotContain("PopWindow\n    ReceiveInviteDlg", parts[0]);
        Assert.Contains("Text text=\"房间已开启\"", parts[1]);
        Assert.Contains("Text text=\"举报已消除\"", parts[1]);
        Assert.Contains("[scene] stones loaded", parts[1]);
        Assert.Contains("TextMessage text=\"小明邀你玩城堡\"", parts[1].Substring(parts[1].IndexOf("[scene] stones loaded")));
    }

    // ---------------------------------------------------------------- moblink

    [Fact]
    public void MobLinkKeepsAnInviteOnTheSplashOpensLoginWhenLoggedOutAndJoinsWhenLoggedIn()
    {
        string output = Run("splash", "call UnityEngine.PlayerPrefs.DeleteAll()\nlink Invite gameid=5 roomid=1203 password=abc\nwait 1\n"
            + "call NetManager.Instance().userData.mobLinkScene.path\nwait 3\nlink Invite gameid=5 roomid=1204 password=abc\n"
            + "show Canvas/UIRoot/MainPanel/UpPanel/Encyclopedia\nset NetManager.Instance().userData.userid 10001\n"
            + "link Invite gameid=5 roomid=1205 password=abc\ncall NetManager.Instance().userData.mobLinkScene");
        Assert.Contains("= \"Invite\"", output);
        Assert.Contains("Encyclopedia\n  LoginDlg", output.Replace("\r", ""));
        Assert.EndsWith("= null", output.Trim());
        AssertServerGot("\"roomid\":1205,\"password\":\"abc\"");
        Assert.DoesNotContain("\"roomid\":1204", serverLog.ToString());
    }

    [Fact]
    public void MobLinkStoresTheFirstChannelOnly()
    {
        string output = Run("splash", "call UnityEngine.PlayerPrefs.DeleteAll()\nwait 0.1\nlink Promo mobchannel=huawei\nlink Promo mobchannel=xiaomi\ncall CommonFunc.GetChannel()");
        Assert.EndsWith("= \"huawei\"", output.Trim());
    }
}
