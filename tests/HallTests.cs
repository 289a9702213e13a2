/*
 * Exercises the splash, login and hall flows end to end. Each test starts a GameHallServer on free
 * ports, points the client at it through environment variables, runs a host script in a scene, and
 * checks both the client's printed output and the server's log. Scripts mix scene commands (wait,
 * show, click, type, pref, push, link) with call and set probes, whose answers print as "= "
 * lines. The server writes every request it receives to serverLog, so assertions on that log show
 * what the client sent.
 */
using System;
using System.IO;
using Xunit;

public class HallTests : IDisposable
{
    /// <summary>
    /// Clears stored prefs, then stores an account, a password and a login type, so the splash logs
    /// in on its own as user 10001.
    /// </summary>
    private const string Account = "call UnityEngine.PlayerPrefs.DeleteAll()\npref account 13800000001\npref password 123456\npref logintype phone\n";

    /// <summary>
    /// Holds the server's log for the whole test; AssertServerGot and direct reads search it.
    /// </summary>
    private StringWriter serverLog = new StringWriter();
    private GameHallServer server;

    public void Dispose()
    {
        // Only a started server needs stopping; a Serve call with up false leaves this null.
        if (server != null) server.Stop();
    }

    /// <summary>Points the client at a fresh server stand-in on free ports (or at nothing, when down).</summary>
    private void Serve(int webPort, bool up = true)
    {
        // The environment variables are process-wide, so each Serve overwrites the addresses the
        // client uses. With up false, the web address is set but nothing answers on that port.
        int gamePort = TestHost.FreePort();
        Environment.SetEnvironmentVariable("GAMEHALL_WEB_URL", "http://127.0.0.1:" + webPort + "/");
        Environment.SetEnvironmentVariable("GAMEHALL_GAME_SERVER", "127.0.0.1:" + gamePort);
        if (up) server = GameHallServer.Start(webPort, gamePort, serverLog);
    }

    private string Run(string scene, string commands, Action started = null)
    {
        // Every test that goes through Run gets a fresh server on a new free port. The started
        // action is handed on unchanged.
        Serve(TestHost.FreePort());
        return TestHost.Run(scene, commands, "", started);
    }

    private void AssertServerGot(string part)
    {
        TestHost.AssertPrinted(serverLog, part);
    }

    private static int Count(string text, string part)
    {
        // Counts non-overlapping occurrences by how much shorter the text gets when they are
        // removed: "abab" with "ab" gives (4 - 0) / 2 = 2.
        return (text.Length - text.Replace(part, "").Length) / part.Length;
    }

    // ---------------------------------------------------------------- splash

    [Fact]
    public void SplashShowsThePictureLogsInAndLoadsLoginAfterTheDelay()
    {
        // Loading Splash a second time checks two things. Login must open only after the delay,
        // past the 0.2-second wait, and the download answer must appear once across both splash
        // visits.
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
        // The first pass has no account, so Login opens directly. The second pass stores a wrong
        // password, and the server refuses the single login request with its error text. Login
        // then opens again and userid stays -1.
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
        // The session is driven step by step so the server can be started between commands. The
        // same port is reused so that the Reload click reaches the server that was down before.
        int port = TestHost.FreePort();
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
        // Index 1 is the text after the first show (server down, reload button active). Index 2 is
        // after the second show (picture shown, button hidden).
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
        // The first invite arrives on the splash before login and is only stored, with roomid kept
        // as a string. After login the same invite shows its message, and accepting it sends
        // joinroom with the password as a string.
        string output = Run("splash", Account + "wait 1\n" + Invite + "call NetManager.Instance().userData.pushData.roomid\nwait 3\n"
            + Invite + "show Canvas/UIRoot/PopWindow\nclick ReceiveInviteDlg/ButtonAccept\ncall UnityEngine.PlayerPrefs.GetString(\"XLMiPushAccount\")");
        Assert.Contains("[mipush] setAlias \"device-0001\"", output);
        Assert.Contains("[mipush] setAccount \"10001\"", output);
        Assert.Contains("= \"1203\"", output);
        Assert.Contains("TextMessage text=\"小明邀你玩城堡\"", output);
        // The last answer is the stored push account, which registration set to the logged-in user
        // id.
        Assert.EndsWith("= \"10001\"", output.Trim());
        AssertServerGot("{\"cmd\":\"joinroom\",\"userid\":10001,\"gameid\":5,\"roomid\":1203,\"password\":\"0\"}");
    }

    [Fact]
    public void PushUnbindsOnlyAnAccountItBoundBefore()
    {
        // Reloading the splash unbinds exactly once, and only the account bound on the first
        // visit, never an empty one.
        string output = Run("splash", Account + "wait 1.5\ncall UnityEngine.SceneManagement.SceneManager.LoadScene(\"Splash\")\nwait 1");
        Assert.DoesNotContain("unsetAccount \"\"", output);
        Assert.Equal(1, Count(output, "[mipush] unsetAccount \"10001\""));
    }

    [Fact]
    public void PushKeepsAnInviteWhenLoggedOutAndShowsNoDialogInAGame()
    {
        // While logged out, the invite is stored. With a user id set and a game in progress,
        // pushData answers null and no confirm or invite dialog shows. After play ends, the
        // room-open and report texts show, and once the stones scene loads the invite shows its
        // message.
        string output = Run("splash", "call UnityEngine.PlayerPrefs.DeleteAll()\nwait 3.2\n" + Invite + Report
            + "call NetManager.Instance().userData.pushData.inviteid\nset NetManager.Instance().userData.userid 10001\n"
            + "set NetManager.Instance().userData.bIsPlaying true\n" + Invite + RoomOpen + Report
            + "call NetManager.Instance().userData.pushData\nshow\nset NetManager.Instance().userData.bIsPlaying false\n" + RoomOpen + Report + "show\n"
            + "call UnityEngine.SceneManagement.SceneManager.LoadScene(\"stones\")\nwait 0.1\n" + Invite + "show ReceiveInviteDlg");
        Assert.Contains("= \"77\"", output);
        Assert.Contains("= null", output);
        // parts[0] covers the script up to the end of play, and parts[1] covers everything after
        // it.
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
        // The link that arrives on the splash is kept by its path. The one that arrives logged out
        // opens LoginDlg, and its room 1204 never reaches the server. Once a user id is set, the
        // next link joins room 1205 at once and clears mobLinkScene.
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
    public void MobLinkKeptOnTheSplashJoinsTheRoomOnceLoginOpens()
    {
        // A link kept from the splash is replayed after the automatic login, then cleared.
        string output = Run("splash", Account + "link Invite gameid=5 roomid=1210 password=abc\nwait 4\ncall NetManager.Instance().userData.mobLinkScene");
        Assert.Contains("[scene] Login loaded", output);
        Assert.EndsWith("= null", output.Trim());
        AssertServerGot("{\"cmd\":\"joinroom\",\"userid\":10001,\"gameid\":5,\"roomid\":1210,\"password\":\"abc\"}");
    }

    [Fact]
    public void MobLinkStoresTheFirstChannelOnly()
    {
        // Once a channel is stored, the second link's channel is ignored.
        string output = Run("splash", "call UnityEngine.PlayerPrefs.DeleteAll()\nwait 0.1\nlink Promo mobchannel=huawei\nlink Promo mobchannel=xiaomi\ncall CommonFunc.GetChannel()");
        Assert.EndsWith("= \"huawei\"", output.Trim());
    }

    // ---------------------------------------------------------------- exchange

    private const string Dlg = "StoneExchangeGoldDlg/ImageBG/";

    [Fact]
    public void ExchangeInTheHallChangesGoldAndDiamondsAndCloses()
    {
        // User 10001 starts with 500 gold and 120 diamonds. Typing 20 shows 200 gold to gain, and
        // the exchange leaves 700 gold and 100 diamonds, then closes the dialog.
        string output = Run("hall", "set NetManager.Instance().userData.userid 10001\nwait 0.1\ncall NetManager.Instance().userData.adGoldcountlimit\n"
            + "type " + Dlg + "InputField 20\nshow " + Dlg + "TextNum\nclick " + Dlg + "ButtonGo\nwait 0.1\nshow");
        Assert.Contains("= 5", output);
        Assert.Contains("TextNum text=\"可兑换的金币数：200\"", output);
        Assert.Contains("TextGold text=\"700\"\n    TextDiamond text=\"100\"\nMessageDlg <MessageDlg>\n  Text text=\"金币兑换成功\"", output);
        Assert.DoesNotContain("StoneExchangeGoldDlg <", output.Substring(output.LastIndexOf("> show")));
    }

    [Fact]
    public void ExchangeRefusesBadAmountsAndMoreDiamondsThanHeld()
    {
        // User 10002 holds no diamonds. An empty field asks for an amount, 0 and 100001 are both
        // refused as wrong amounts, and 6 is refused for lack of diamonds.
        string output = Run("hall", "set NetManager.Instance().userData.userid 10002\nwait 0.1\nclick " + Dlg + "ButtonGo\n"
            + "type " + Dlg + "InputField 0\nshow " + Dlg + "TextNum\nclick " + Dlg + "ButtonGo\ntype " + Dlg + "InputField 100001\nclick " + Dlg + "ButtonGo\n"
            + "type " + Dlg + "InputField 6\nclick " + Dlg + "ButtonGo\nwait 0.1\nshow");
        Assert.Contains("TextNum text=\"可兑换的金币数：0\"", output);
        Assert.Contains("Text text=\"请输入需要兑换的钻石数量\"", output);
        Assert.Equal(2, Count(output, "Text text=\"请输入正确的钻石数量\""));
        Assert.Contains("Text text=\"钻石不足，请先充值\"", output);
        Assert.Contains("TextDiamond text=\"0\"", output);
    }

    [Fact]
    public void ExchangeInLoginRefreshesThePersonalAndPKPanels()
    {
        string output = Run("splash", Account + "wait 3.5\ncall Canvas/UIRoot/PopWindow/StoneExchangeGoldDlg:StoneExchangeGoldDlg.gameObject.SetActive(true)\n"
            + "wait 0.1\ntype " + Dlg + "InputField 10\nclick " + Dlg + "ButtonGo\nwait 0.1\nshow Canvas/UIRoot/MainPanel/UpPanel/PK\nshow Canvas/UIRoot/MainPanel/UpPanel/Personal");
        // Ten diamonds move 120/500 to 110/600, and both the PK panel and the Personal panel must
        // show the new values.
        Assert.Equal(2, Count(output, "TextGold text=\"600\"\n  TextDiamond text=\"110\""));
    }

    [Fact]
    public void RechargeOpensTheChargeDialogAndTheAdPlaysWithinTheDaysCount()
    {
        // One ad plays to the end and adGoldcount reaches the limit of 5, so a further hall ad is
        // refused with the used-up message. ShowChargeDlg then opens the charge dialog.
        string output = Run("hall", "set NetManager.Instance().userData.userid 10001\nwait 0.1\nclick " + Dlg + "ButtonAd\nwait 5\n"
            + "call NetManager.Instance().userData.adGoldcount\ncall CommonFunc.PlayAdsInHall()\nshow MessageDlg\nclick MessageDlg\ncall CommonFunc.ShowChargeDlg()\nshow ChargeDlg");
        Assert.Equal(1, Count(output, "[ad] rewarded video finished"));
        Assert.Contains("= 5", output);
        Assert.Contains("Text text=\"今天的广告次数已用完\"", output);
        Assert.Contains("> show ChargeDlg\nChargeDlg", output);
    }

    // ---------------------------------------------------------------- vip

    private const string Tip = "click SupportDlg/ImageTipPrefab(Clone)/ImageTip/";

    [Fact]
    public void VipListShowsAndEachPaymentIsAnsweredUnpaid()
    {
        // Order ids count up with each payment. The default answer is a user cancel, so both
        // payments end with the cancel message and remove the tip. The return button hides
        // SupportDlg and leaves PK showing.
        string output = Run("splash", Account + "wait 3.5\nshow Item2\nclick Item2/ImageBg\n" + Tip + "ButtonZhifubao\nwait 0.1\n"
            + "click Item3/ImageBg\n" + Tip + "ButtonWechat\nwait 0.1\nshow\nclick Canvas/UIRoot/MainPanel/UpPanel/SupportDlg/ButtonReturn\nshow Canvas/UIRoot/MainPanel/UpPanel");
        Assert.Contains("Item2\n  ImageBg [button]\n  ImageIcon sprite=vip_season\n  Textvipdays text=\"季卡会员 90天\"\n  Button [button]\n    Text text=\"¥4800元\"", output);
        Assert.Contains("[pay] alipay order orderid=VIP000001&userid=10001&item=2&subject=季卡会员 90天&total_fee=4800&pay=alipay", output);
        Assert.Contains("[pay] wxpay order orderid=VIP000002&userid=10001&item=3", output);
        Assert.Equal(2, Count(output, "Text text=\"用户取消支付\""));
        Assert.DoesNotContain("ImageTipPrefab(Clone)", output.Substring(output.IndexOf("> show\n")));
        Assert.Contains("  PK <PKGameDlg>", output);
        Assert.Contains("  SupportDlg (inactive)", output);
    }

    [Fact]
    public void VipPaidPaymentQueriesThePlayer()
    {
        // The started action sets the payment answer to Success, so the client shows success and
        // asks the server for the player's info.
        string output = Run("splash", Account + "wait 3.5\nclick Item1/ImageBg\n" + Tip + "ButtonWechat\nwait 0.1\nshow MessageDlg",
            () => XLPay.Pay.answer = XLPay.Pay.PayResult.Success);
        Assert.Contains("Text text=\"支付成功\"", output);
        Assert.Contains("[web] queryuserinfo userid=10001", serverLog.ToString());
    }

    // ---------------------------------------------------------------- title

    private const string Rows = "Loop Vertical Scroll Rect/Content/";

    [Fact]
    public void TitleRowsChooseClearAndFollowTheirItemWhenReused()
    {
        // Clicking TitleItem2 chooses id 3, clicking it again clears to -1, and TitleItem3 chooses
        // 5. After RefillCells(1), the chosen title sits in TitleItem2, and its check mark goes
        // with it.
        string output = Run("splash", Account + "wait 3.5\ncall Canvas/UIRoot/PopWindow/SetTitleDlg:SetTitleDlg.gameObject.SetActive(true)\n"
            + "click " + Rows + "TitleItem2\ncall SetTitleDlg:SetTitleDlg.id\nclick " + Rows + "TitleItem2\ncall SetTitleDlg:SetTitleDlg.id\n"
            + "click " + Rows + "TitleItem3\ncall SetTitleDlg:SetTitleDlg.id\ncall Loop Vertical Scroll Rect:LoopVerticalScrollRect.RefillCells(1)\nshow " + Rows);
        Assert.Contains("= 3\n> click " + Rows + "TitleItem2\n> call SetTitleDlg:SetTitleDlg.id\n= -1\n", output);
        Assert.Contains("= 5", output);
        Assert.Contains("TitleItem1 <TitleItemInPK> [button]\n    TextName text=\"大侦探\"\n    ImageCheck sprite=btn_off\n"
            + "  TitleItem2 <TitleItemInPK> [button]\n    TextName text=\"推理新星\"\n    ImageCheck sprite=btn_on", output);
    }
}
