using System;
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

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
        yield return request.SendWebRequest();
        HallData hallData = null;
        if (!request.isNetworkError && !request.isHttpError)
        {
            hallData = JsonMapper.ToObject<HallData>(request.downloadHandler.text);
        }
        request.Dispose();
        onReply(hallData);
    }

    //获取系统配置返回
    public void OnGetSysConfig(HallData hallData)
    {
        SplashCtrl splash = FindObjectOfType<SplashCtrl>();
        if (hallData == null || hallData.result != 0)
        {
            if (splash != null)
            {
                splash.GetCurrentSystemConfigFailure();
            }
            return;
        }
        NetManager.Instance().systemConfigData = JsonMapper.ToObject<SystemConfigData>(hallData.data.ToJson());
        if (splash != null)
        {
            splash.GetCurrentSystemConfigSuccess();
        }
    }

    //登录返回
    public void OnLogin(HallData hallData)
    {
        bool success = hallData != null && hallData.result == 0;
        if (success)
        {
            ReadUserData(hallData.data);
        }
        if (IsAutoLogin)
        {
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

    /// <summary>
    /// 服务端发来的玩家数据
    /// </summary>
    private static void ReadUserData(JsonData data)
    {
        UserData userData = NetManager.Instance().userData;
        userData.userid = (int)data["userid"];
        userData.nickname = (string)data["nickname"];
        userData.title = (string)data["title"];
        userData.gold = (int)data["gold"];
        userData.diamond = (int)data["diamond"];
        userData.isvip = (bool)data["isvip"];
        userData.titleItemDataList.Clear();
        foreach (JsonData title in data["titles"])
        {
            userData.titleItemDataList.Add(JsonMapper.ToObject<TitleItemData>(title.ToJson()));
        }
    }
}
