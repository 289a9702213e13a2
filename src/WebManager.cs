/*
 * Process-wide singleton, created on the first Instance call and kept across scenes, that posts
 * form requests to the web service and routes each reply to a handler. Send starts a coroutine, so
 * the request runs on the main thread across frames. The handler is then called with a parsed
 * HallData, or with null when the request failed. Handlers check the result, copy fields into
 * NetManager's user or config data, and notify whichever matching dialog is in the scene, found by
 * type. Login and config replies report to SplashCtrl; the others show a popup on failure through
 * Succeeded.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

/// <summary>
/// 网页服务: 发送WebSendMessage的请求, 在主线程(帧中)处理回复, 回复读入HallData后更新玩家数据和界面
/// </summary>
public class WebManager : MonoBehaviour
{
    private static WebManager instance;

    public bool IsAutoLogin { get; set; }           // 当前登录请求是否为后台自动登录
    public bool IsAutoLoginSuccess { get; set; }    // 后台自动登录是否成功

    public static WebManager Instance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("WebManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<WebManager>();
        }
        return instance;
    }

    /// <summary>
    /// 网页服务地址: 设置GAMEHALL_WEB_URL, 默认本机
    /// </summary>
    private static string ServiceUrl()
    {
        string url = Environment.GetEnvironmentVariable("GAMEHALL_WEB_URL");
        if (string.IsNullOrEmpty(url))
        {
            url = "http://127.0.0.1:8090/";
        }
        return url.EndsWith("/") ? url : url + "/";
    }

    /// <summary>
    /// Returns at once; onReply runs later, from the coroutine.
    /// </summary>
    public void Send(string service, WWWForm form, Action<HallData> onReply)
    {
        StartCoroutine(Post(service, form, onReply));
    }

    /// <summary>
    /// 回复读入HallData交给onReply; 网络不通或服务出错时交null
    /// </summary>
    private IEnumerator Post(string service, WWWForm form, Action<HallData> onReply)
    {
        UnityWebRequest request = UnityWebRequest.Post(ServiceUrl() + service, form);
        // Suspends the coroutine until the request completes.
        yield return request.SendWebRequest();
        HallData hallData = null;
        // Only a response with neither a network nor an HTTP error is parsed; otherwise hallData
        // stays null.
        if (!request.isNetworkError && !request.isHttpError)
        {
            hallData = JsonMapper.ToObject<HallData>(request.downloadHandler.text);
        }
        // Disposed before the callback, so onReply receives only the parsed data, never the
        // request.
        request.Dispose();
        onReply(hallData);
    }

    //获取系统配置返回
    public void OnGetSysConfig(HallData hallData)
    {
        // Looked up first so that both failure and success can report to it; the splash may be
        // absent.
        SplashCtrl splash = FindObjectOfType<SplashCtrl>();
        // A null reply and a nonzero result both count as failure, and no popup is shown here.
        if (hallData == null || hallData.result != 0)
        {
            if (splash != null)
            {
                splash.GetCurrentSystemConfigFailure();
            }
            return;
        }
        // The data node is round-tripped through JSON text to map it onto a new SystemConfigData,
        // which replaces the previous object.
        NetManager.Instance().systemConfigData = JsonMapper.ToObject<SystemConfigData>(hallData.data.ToJson());
        if (splash != null)
        {
            splash.GetCurrentSystemConfigSuccess();
        }
    }

    //登录返回
    public void OnLogin(HallData hallData)
    {
        // On failure the existing user data is left unchanged and nothing is shown; only an
        // auto-login reports the outcome.
        bool success = hallData != null && hallData.result == 0;
        if (success)
        {
            ReadUserData(hallData.data);
        }
        if (IsAutoLogin)
        {
            // Cleared before notifying, so a later manual login is not treated as automatic.
            IsAutoLogin = false;
            SplashCtrl splash = FindObjectOfType<SplashCtrl>();
            if (splash != null)
            {
                if (success)
                {
                    splash.AutoLoginSuccess();
                }
                else
                {
                    splash.AutoLoginFailure();
                }
            }
        }
    }

    //广告观看次数返回
    public void OnAdGetCount(HallData hallData)
    {
        if (!Succeeded(hallData))
        {
            return;
        }
        UserData userData = NetManager.Instance().userData;
        // Overwrites the three count and limit pairs; the gold pair is the one
        // CommonFunc.PlayAdsInHall checks.
        userData.adStonecount = (int)hallData.data["adStonecount"];
        userData.adStonecountlimit = (int)hallData.data["adStonecountlimit"];
        userData.adGoldcount = (int)hallData.data["adGoldcount"];
        userData.adGoldcountlimit = (int)hallData.data["adGoldcountlimit"];
        userData.adStandingscount = (int)hallData.data["adStandingscount"];
        userData.adStandingscountlimit = (int)hallData.data["adStandingscountlimit"];
    }

    //钻石兑换金币返回: 大厅和登录界面各有自己的成功处理
    public void OnStoneToGoldExchange(HallData hallData)
    {
        if (!Succeeded(hallData))
        {
            return;
        }
        UserData userData = NetManager.Instance().userData;
        // Balances are stored before any dialog is searched for, so they update even when no
        // exchange dialog is open.
        userData.gold = (int)hallData.data["gold"];
        userData.diamond = (int)hallData.data["diamond"];
        StoneExchangeGoldDlg dlg = FindObjectOfType<StoneExchangeGoldDlg>();
        if (dlg == null)
        {
            return;
        }
        // Scene name Hall selects the hall handler; any other scene uses the login handler.
        if (SceneManager.GetActiveScene().name == "Hall")
        {
            dlg.HallStoneToGoldExchangeSuccess(userData);
        }
        else
        {
            dlg.LoginStoneToGoldExchangeSuccess(userData);
        }
    }

    //VIP列表返回
    public void OnGetVIPInfo(HallData hallData)
    {
        if (!Succeeded(hallData))
        {
            return;
        }
        UserData userData = NetManager.Instance().userData;
        // Each array element is merged through UpdateVipInfoData, then the dialog receives the
        // whole list.
        foreach (JsonData item in hallData.data)
        {
            userData.UpdateVipInfoData(JsonMapper.ToObject<VIPInfoData>(item.ToJson()));
        }
        SupportDlg dlg = FindObjectOfType<SupportDlg>();
        if (dlg != null)
        {
            dlg.UpdateVIPList(userData.vipInfoDataList);
        }
    }

    //VIP支付订单返回: 用订单开始支付
    public void OnCreateVipPayOrder(HallData hallData)
    {
        SupportDlg dlg = FindObjectOfType<SupportDlg>();
        if (Succeeded(hallData) && dlg != null)
        {
            // The data node is cast to a string and handed to the dialog to start payment.
            dlg.CreateVIPPayOrderServiceSuccess((string)hallData.data);
        }
    }

    //玩家信息返回
    public void OnQueryUserInfo(HallData hallData)
    {
        if (Succeeded(hallData))
        {
            ReadUserData(hallData.data);
        }
    }

    /// <summary>
    /// 请求成功返回true; 否则显示服务端拒绝的说明, 或网络不通的提示
    /// </summary>
    private static bool Succeeded(HallData hallData)
    {
        // A null reply means the request itself failed; a nonzero result carries the server's own
        // message, which is shown as is.
        if (hallData == null)
        {
            CommonFunc.ShowMessage("网络连接失败，请稍后重试", 0, null);
            return false;
        }
        if (hallData.result != 0)
        {
            CommonFunc.ShowMessage(hallData.message, 0, null);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 服务端发来的玩家数据
    /// </summary>
    private static void ReadUserData(JsonData data)
    {
        UserData userData = NetManager.Instance().userData;
        // Every field is overwritten from the reply, so this serves both login and later info
        // queries.
        userData.userid = (int)data["userid"];
        userData.nickname = (string)data["nickname"];
        userData.title = (string)data["title"];
        userData.gold = (int)data["gold"];
        userData.diamond = (int)data["diamond"];
        userData.isvip = (bool)data["isvip"];
        // The title list is emptied and rebuilt, so titles missing from the reply disappear.
        userData.titleItemDataList.Clear();
        foreach (JsonData title in data["titles"])
        {
            userData.titleItemDataList.Add(JsonMapper.ToObject<TitleItemData>(title.ToJson()));
        }
    }
}
