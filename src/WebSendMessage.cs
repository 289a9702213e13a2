/*
 * Lazily created plain singleton that builds one WWWForm per request and hands it to
 * WebManager.Send, together with a service name and the matching reply handler. Fields come from
 * NetManager's user and config data or from saved preferences, so requests keyed by userid expect
 * a login to have filled userData first. Nothing here waits for a reply: each answer arrives later
 * in the named WebManager handler.
 */
using UnityEngine;

/// <summary>
/// 网页服务的请求: 每个请求带上它的参数, 交给WebManager发送; 回复由WebManager处理
/// </summary>
public class WebSendMessage
{
    private static WebSendMessage instance;

    public static WebSendMessage Instance()
    {
        if (instance == null)
        {
            // Not a MonoBehaviour, so it is created with new and needs no scene object.
            instance = new WebSendMessage();
        }
        return instance;
    }

    /// <summary>
    /// 获取系统配置, 带上客户端的版本号
    /// </summary>
    public void SendGetSysConfigService()
    {
        WWWForm form = new WWWForm();
        // Sends the version held in systemConfigData before the config reply replaces that object.
        form.AddField("version", NetManager.Instance().systemConfigData.version);
        WebManager.Instance().Send("getsysconfig", form, WebManager.Instance().OnGetSysConfig);
    }

    /// <summary>
    /// 后台自动登录: 用保存的账号, 密码和登录方式
    /// </summary>
    public void SendLoginInBackground()
    {
        WWWForm form = new WWWForm();
        form.AddField("account", PlayerPrefs.GetString("account"));
        form.AddField("password", PlayerPrefs.GetString("password"));
        form.AddField("logintype", PlayerPrefs.GetString("logintype"));
        // OnLogin reports to SplashCtrl only when IsAutoLogin is set, and this method does not set
        // it.
        WebManager.Instance().Send("login", form, WebManager.Instance().OnLogin);
    }

    /// <summary>
    /// 获取今天的广告观看次数
    /// </summary>
    public void SendAdGetCount()
    {
        WWWForm form = new WWWForm();
        form.AddField("userid", NetManager.Instance().userData.userid);
        WebManager.Instance().Send("adgetcount", form, WebManager.Instance().OnAdGetCount);
    }

    /// <summary>
    /// 钻石兑换金币
    /// </summary>
    public void SendStoneToGoldExchangeService(int stone)
    {
        WWWForm form = new WWWForm();
        form.AddField("userid", NetManager.Instance().userData.userid);
        form.AddField("stone", stone);
        WebManager.Instance().Send("stonetogold", form, WebManager.Instance().OnStoneToGoldExchange);
    }

    /// <summary>
    /// 获取VIP列表
    /// </summary>
    public void SendGetVIPInfoService()
    {
        // Takes no parameters; an empty form is still posted.
        WebManager.Instance().Send("getvipinfo", new WWWForm(), WebManager.Instance().OnGetVIPInfo);
    }

    /// <summary>
    /// 创建VIP支付订单: payType 1支付宝 2微信
    /// </summary>
    public void SendCreateVipPayOrderService(int payType, int id, int costMoney)
    {
        WWWForm form = new WWWForm();
        form.AddField("userid", NetManager.Instance().userData.userid);
        form.AddField("paytype", payType);
        form.AddField("id", id);
        form.AddField("costmoney", costMoney);
        // The reply handler passes the returned order string to SupportDlg only when that dialog
        // is open.
        WebManager.Instance().Send("createviporder", form, WebManager.Instance().OnCreateVipPayOrder);
    }

    /// <summary>
    /// 查询玩家信息
    /// </summary>
    public void SendQueryUserInfoService(int userid)
    {
        WWWForm form = new WWWForm();
        // Any userid can be queried, but OnQueryUserInfo writes the reply into the local player's
        // data.
        form.AddField("userid", userid);
        WebManager.Instance().Send("queryuserinfo", form, WebManager.Instance().OnQueryUserInfo);
    }
}
