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
        WebManager.Instance().Send("login", form, WebManager.Instance().OnLogin);
    }
}
