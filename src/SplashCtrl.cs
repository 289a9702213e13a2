/*
 * Drives the splash screen: it requests the system config, shows the welcome picture, may log in
 * in the background from saved credentials, and then loads the Login scene after a delay. Start
 * creates the global listener and the deep-link object, logs a first-launch event with the
 * channel, and registers static handlers for deep-link scenes and push callbacks. The config
 * answer comes back through GetCurrentSystemConfigSuccess or GetCurrentSystemConfigFailure. The
 * success path reaches DelayLoadLogin either directly or through AutoLoginSuccess or
 * AutoLoginFailure. Invites from pushes or deep links that arrive while Splash is active, or
 * before login, are parked in NetManager's user data instead of being shown.
 */
using System.Collections.Generic;
using com.moblink.unity3d;
using Fabric.Answers;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashCtrl : MonoBehaviour
{
    /// <summary>
    /// Prefab cloned in Start only when no object named MobLink exists yet, so entering Splash
    /// again does not add a second copy.
    /// </summary>
    [SerializeField]
    private GameObject mobLink;

    /// <summary>
    /// Set to true by PushCallback once a successful registration has assigned the device
    /// identifier as alias; nothing here resets it.
    /// </summary>
    public static bool isRegistMiPush = false;

    /// <summary>
    /// Promotion channel from the latest non-invite deep-link scene. It is static so it outlives
    /// scene loads, and it is copied into PlayerPrefs only when no channel was saved before.
    /// </summary>
    public static string mobchannel_new = null;

    private void Awake()
    {
        // Turns off Unity's logger for the whole app, not just this scene, so Debug.Log calls made
        // anywhere afterwards print nothing.
        Debug.unityLogger.logEnabled = false;
    }

    private void Start()
    {
        // The config request goes out first, and its answer drives the rest of the splash flow
        // through the success or failure handler.
        GetSystemConfig();

        GameObject prefabGlobalListener = Resources.Load("Prefabs/UI/GlobalListener") as GameObject;

        var newGlobalListener = Instantiate(prefabGlobalListener);

        newGlobalListener.name = "GlobalListener";
        if (GameObject.Find("MobLink") == null)
        {
            GameObject newMobLink = Instantiate(mobLink);
            newMobLink.name = "MobLink";
        }

        // The sentinel default means the key was never written. The Download event is logged once
        // with the current channel, and then the key is set so later launches skip this block.
        if (PlayerPrefs.GetString("IsFirstStartApp", "defaultValue") == "defaultValue")
        {
            string channel = CommonFunc.GetChannel();

            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("channel", channel);
            Answers.LogCustom("Download", dic);
            PlayerPrefs.SetString("IsFirstStartApp", "FirstStartApp");
        }


        // OnRestoreScene is static, so it can still run after Splash is unloaded without touching
        // this destroyed component.
        MobLink.setRestoreSceneListener(OnRestoreScene);

        XLMiPush.initMiPush("YOUR_MIPUSH_APP_ID", "YOUR_MIPUSH_APP_KEY");
        // The handler is static and is taken off before it is added, so entering Splash again
        // leaves one handler, which goes on serving pushes in the later scenes.
        XLMiPush.pushCallback -= PushCallback;
        XLMiPush.pushCallback += PushCallback;

        AndroidTool.GetMobScene();
    }

    /// <summary>
    /// 获取惊喜广告内容
    /// </summary>
    private void GetSystemConfig()
    {
        // The numeric app version is written into NetManager's shared config data before the
        // request is sent.
        int version = CommonFunc.GetVersionNumWithString(Application.version);
        NetManager.Instance().systemConfigData.version = version;
        WebSendMessage.Instance().SendGetSysConfigService();
    }

    //获取广告成功
    public void GetCurrentSystemConfigSuccess()
    {
        // Needs an AsyncImageDownload and an Image on this same object. An empty welcome_pic_url
        // leaves the Image showing whatever it already had.
        AsyncImageDownload asyncImageDownload = GetComponent<AsyncImageDownload>();
        if (!string.IsNullOrEmpty(NetManager.Instance().systemConfigData.welcome_pic_url))
        {
            asyncImageDownload.SetAsyncImage(NetManager.Instance().systemConfigData.welcome_pic_url, GetComponent<Image>());
        }
        // Hides the retry button that an earlier failure may have shown.
        transform.Find("ReloadButton").gameObject.SetActive(false);


        string account = PlayerPrefs.GetString("account", "defaultValue");
        string password = PlayerPrefs.GetString("password", "defaultValue");
        string logintype = PlayerPrefs.GetString("logintype", "defaultValue");
        // Auto-login runs only when all three saved values exist. Any missing key reads back as
        // the sentinel and sends the flow straight to the delayed Login load.
        if (account != "defaultValue" && password != "defaultValue" && logintype != "defaultValue")
        {
            // The flag is set before the background request is sent. AutoLoginSuccess and
            // AutoLoginFailure both continue to DelayLoadLogin.
            WebManager.Instance().IsAutoLogin = true;
            //自动登录
            WebSendMessage.Instance().SendLoginInBackground();

        }
        else
        {
            DelayLoadLogin();
        }


    }

    //获取广告失败
    public void GetCurrentSystemConfigFailure()
    {
        // Shows the retry button for OnClick_ReloadGetSystemConfig, which repeats the whole config
        // request, including the version write.
        transform.Find("ReloadButton").gameObject.SetActive(true);
    }

    //点击重新获取广告
    public void OnClick_ReloadGetSystemConfig()
    {
        GetSystemConfig();
    }

    //自动登录返回
    public void AutoLoginSuccess()
    {
        // Only success sets this flag. Both outcomes still move on to Login under the same delay
        // rule.
        WebManager.Instance().IsAutoLoginSuccess = true;
        DelayLoadLogin();
    }

    public void AutoLoginFailure()
    {

        DelayLoadLogin();
    }

    private void DelayLoadLogin()
    {
        // welcome_pic_delay arrives in the config answer as text and is read as whole seconds that
        // the welcome picture stays up.
        float delayTime = int.Parse(NetManager.Instance().systemConfigData.welcome_pic_delay);
        // Once the app has run for more than 6 seconds, the picture is skipped and Login loads at
        // once; otherwise Login loads after the configured delay, counted from now. Example: an
        // answer at 2 s with delay "3" loads Login at about 5 s, while a retry that succeeds at 8
        // s loads it immediately.
        if (Time.realtimeSinceStartup > 6)
        {
            LoadLogin();
        }
        else
        {
            // Invoke finds LoadLogin by its name as a string, so renaming that method breaks this
            // call without a compile error.
            Invoke("LoadLogin", delayTime);
        }
    }

    private void LoadLogin()
    {
        SceneManager.LoadScene("Login");
    }

    /// <summary>
    /// 点击通知，获取推送内容
    /// </summary>
    /// <param name="cmd"></param>
    /// <param name="result"></param>
    /// <param name="data"></param>
    private static void PushCallback(XLMiPush.XLMiPushCMD cmd, XLMiPush.XLMiPushResult result, Dictionary<string, object> data)
    {
        // Callbacks without a payload are dropped here, so the REGISTER and SET_ACCOUNT branches
        // below also run only with a non-null dictionary.
        if (data == null)
            return;
        PushData pushdata = new PushData();
        // Only clicked notifications and pass-through messages carry content. description becomes
        // the alert, and each known key under extra is copied as a string; missing keys leave
        // their fields at the default.
        if (cmd == XLMiPush.XLMiPushCMD.NotificationClicked || cmd == XLMiPush.XLMiPushCMD.PassThroughMessage)
        {
            if (data.ContainsKey("description"))
            {
                pushdata.alert = (string)data["description"];
            }
            Dictionary<string, object> extradata = null;
            if (data.ContainsKey("extra"))
            {
                extradata = (Dictionary<string, object>)data["extra"];
            }

            if (extradata != null)
            {
                if (extradata.ContainsKey("inviteid"))
                {
                    pushdata.inviteid = (string)extradata["inviteid"];
                }

                if (extradata.ContainsKey("fromid"))
                {
                    pushdata.fromid = (string)extradata["fromid"];
                }

                if (extradata.ContainsKey("fromnick"))
                {
                    pushdata.fromnick = (string)extradata["fromnick"];
                }

                if (extradata.ContainsKey("gameid"))
                {
                    pushdata.gameid = (string)extradata["gameid"];
                }

                if (extradata.ContainsKey("gamename"))
                {
                    pushdata.gamename = (string)extradata["gamename"];
                }

                if (extradata.ContainsKey("invitetype"))
                {
                    pushdata.invitetype = (string)extradata["invitetype"];
                }

                if (extradata.ContainsKey("roomid"))
                {
                    pushdata.roomid = (string)extradata["roomid"];
                }

                if (extradata.ContainsKey("roomname"))
                {
                    pushdata.roomname = (string)extradata["roomname"];
                }

                if (extradata.ContainsKey("pushtype"))
                {
                    pushdata.pushtype = (string)extradata["pushtype"];
                }

                if (extradata.ContainsKey("password"))
                {
                    pushdata.password = (string)extradata["password"];
                }
                if (extradata.ContainsKey("url"))
                {
                    pushdata.url = (string)extradata["url"];
                }
                if (extradata.ContainsKey("title"))
                {
                    pushdata.title = (string)extradata["title"];
                }
                if (extradata.ContainsKey("urldesc"))
                {
                    pushdata.urldesc = (string)extradata["urldesc"];
                }
                if (extradata.ContainsKey("reportTxt"))
                {
                    pushdata.reportTxt = (string)extradata["reportTxt"];
                }
                if (extradata.ContainsKey("content"))
                {
                    pushdata.content = (string)extradata["content"];
                }
            }
        }

        // Both content commands hand the filled PushData to HandlePushData in the same way.
        if (cmd == XLMiPush.XLMiPushCMD.NotificationClicked)
        {
            HandlePushData(pushdata);

        }
        else if (cmd == XLMiPush.XLMiPushCMD.PassThroughMessage)
        {
            HandlePushData(pushdata);


        }
        else if (cmd == XLMiPush.XLMiPushCMD.REGISTER)
        {

            // A failed registration is ignored.
            if (result == XLMiPush.XLMiPushResult.FAIL)
            {

            }
            else
            {
                // On success, the device identifier becomes the push alias and the account bound
                // last time is unbound. The current user id is bound only if someone is logged in,
                // since -1 means no user.
                if (!string.IsNullOrEmpty(SystemInfo.deviceUniqueIdentifier))
                {
                    XLMiPush.setAlias(SystemInfo.deviceUniqueIdentifier);
                    isRegistMiPush = true;
                }

                if (PlayerPrefs.GetString("XLMiPushAccount", "defaultValue") != "defaultValue")
                {
                    XLMiPush.unsetAccount(PlayerPrefs.GetString("XLMiPushAccount"));
                }
                if (NetManager.Instance().userData.userid != -1)
                {
                    XLMiPush.setAccount(NetManager.Instance().userData.userid.ToString());

                }
            }
        }
        else if (cmd == XLMiPush.XLMiPushCMD.SET_ACCOUNT)
        {
            // The bound account is saved only after the push service confirms it, so the next
            // registration knows which account to unbind first.
            if (result == XLMiPush.XLMiPushResult.SUCCESS)
            {
                PlayerPrefs.SetString("XLMiPushAccount", NetManager.Instance().userData.userid.ToString());
            }
        }
    }

    /// <summary>
    /// 解析通知内容
    /// </summary>
    /// <param name="pushdata"></param>
    public static void HandlePushData(PushData pushdata)
    {
        // pushtype is a numeric code stored as text, and an empty type does nothing. 1001 goes to
        // PopUpInviteDlg, which makes its own checks, while the 1002 and 3002 dialogs appear only
        // when no game is being played, and 3002 also needs a logged-in user.
        if (!string.IsNullOrEmpty(pushdata.pushtype))
        {
            int type = int.Parse(pushdata.pushtype);
            if (type == 1001) //邀请
            {
                PopUpInviteDlg(pushdata);
            }
            else if (type == 1002) //房间已开启
            {
                var isInGame = CommonFunc.IsPlayingGame();
                if (!isInGame)
                {
                    ConfirmDlg.CreatePushConfirmDlg(pushdata);
                }
            }
            else if (type == 3001) //收到赠送礼包
            {
                bool isInGame = CommonFunc.IsPlayingGame();
                if (!isInGame)
                {
                }
            }
            else if (type == 3002) //消除不良举报
            {
                bool isInGame = CommonFunc.IsPlayingGame();
                if (!isInGame)
                {
                    if (NetManager.Instance().userData.userid != -1)
                    {
                        ConfirmDlg.CreatePushReportConfirmDlg(pushdata);
                    }
                }
            }
        }
    }

    private static void PopUpInviteDlg(PushData data)
    {
        // While Splash is active, or before login, the invite is parked in userData.pushData and
        // kept. In every other case the parked invite is cleared at the end, even when a running
        // game means no dialog is shown.
        if (SceneManager.GetActiveScene().name == "Splash")
        {
            NetManager.Instance().userData.pushData = data;
            return;
        }
        if (NetManager.Instance().userData.userid == -1)
        {
            NetManager.Instance().userData.pushData = data;
            return;
        }

        var isInGame = CommonFunc.IsPlayingGame();
        if (!isInGame)
        {
            // The Login scene uses UIRootManager's dialog, and other scenes build the dialog from
            // the ReceiveInviteDlg prefab. Either way gameid, roomid and inviteid must be numeric
            // text.
            if (SceneManager.GetActiveScene().name == "Login")
            {
                UIRootManager.Instance.CreatReceiveInviteDlg(data.alert, data.password, int.Parse(data.gameid), int.Parse(data.roomid), int.Parse(data.inviteid));
            }
            else
            {
                GameObject prefab = Resources.Load("Prefabs/UI/ReceiveInviteDlg") as GameObject;
                ReceiveInviteDlg.CreatHallReceiveInviteDlg(prefab, data.alert, data.password, int.Parse(data.gameid), int.Parse(data.roomid), int.Parse(data.inviteid));
            }
        }
        NetManager.Instance().userData.pushData = null;
    }

    /// <summary>
    /// Moblink的回调
    /// </summary>
    /// <param name="scene"></param>
    protected static void OnRestoreScene(MobLinkScene scene)
    {
        // An Invite path goes to ReceiveMobLinkInvite and skips the channel logic. Any other scene
        // with custom parameters overwrites mobchannel_new with its mobchannel value.
        if (scene != null)
        {
            if (scene.path == "Invite")
            {
                ReceiveMobLinkInvite(scene);
                return;
            }
            else
            {
                //推广渠道
                if (scene.customParams != null)
                {
                    mobchannel_new = (string)scene.customParams["mobchannel"];
                }
            }
        }
        // A null scene still reaches this point, so a channel left in mobchannel_new by an earlier
        // call can be saved now.
        if (string.IsNullOrEmpty(mobchannel_new))
        {
            return;
        }
        string mobchannel_old = PlayerPrefs.GetString("mobchannel", "defaultValue");
        // The first channel wins, and a saved channel is never replaced. Example: a first link
        // brings A, which is saved; a later link brings B, so mobchannel_new becomes B but
        // PlayerPrefs keeps A.
        if (mobchannel_old == "defaultValue")
        {
            PlayerPrefs.SetString("mobchannel", mobchannel_new);
        }
    }

    public static void ReceiveMobLinkInvite(MobLinkScene scene)
    {
        //认为客户是通过app内的邀请码和黑洞链接过来的，需要自动进入房间
        if (SceneManager.GetActiveScene().name == "Splash")
        {
            // While Splash is active, the scene is only parked in userData.mobLinkScene.
            NetManager.Instance().userData.mobLinkScene = scene;
            return;
        }
        if (NetManager.Instance().userData.userid == -1)
        {
            // With no logged-in user, the scene is parked, and if a UIRootManager exists the login
            // dialog is opened with the UpPanel/Encyclopedia transform.
            NetManager.Instance().userData.mobLinkScene = scene;
            if (UIRootManager.Instance != null)
            {
                Transform transToken = UIRootManager.Instance.transMainPanel.Find("UpPanel/Encyclopedia");
                UIRootManager.Instance.CreatLogin(transToken);
            }
            return;
        }

        bool isInGame = CommonFunc.IsPlayingGame();
        if (!isInGame)
        {
            // The custom parameters must hold numeric gameid and roomid strings and a password.
            // The parked scene is cleared afterwards, even when a running game prevented the jump.
            int gameid = int.Parse((string)scene.customParams["gameid"]);
            int roomid = int.Parse((string)scene.customParams["roomid"]);
            string password = (string)scene.customParams["password"];
            NetManager.Instance().JumpIntoRoomForNormalMode(gameid, roomid, password);
        }
        NetManager.Instance().userData.mobLinkScene = null;
    }
}
