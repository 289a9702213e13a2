// Stand-in for the XLMiPush SDK (Xiaomi push): registration, alias and account calls are answered
// half a second later through pushCallback, as the push service does; Deliver is the phone's part:
// a notice the player taps, or a pass-through message.
using System.Collections.Generic;
using UnityEngine;

public static class XLMiPush
{
    public enum XLMiPushCMD { REGISTER, SET_ALIAS, UNSET_ALIAS, SET_ACCOUNT, UNSET_ACCOUNT, NotificationClicked, PassThroughMessage }

    public enum XLMiPushResult { SUCCESS = 0, FAIL = 1 }

    public delegate void PushCallback(XLMiPushCMD cmd, XLMiPushResult result, Dictionary<string, object> data);

    public static event PushCallback pushCallback;

    private const float AnswerDelay = 0.5f;

    static XLMiPush()
    {
        PlayerLoop.onReset += () => pushCallback = null;
    }

    public static void initMiPush(string appId, string appKey)
    {
        SdkTimer.Print("[mipush] register app " + appId);
        Answer(XLMiPushCMD.REGISTER, "regId", "reg-" + SystemInfo.deviceUniqueIdentifier);
    }

    public static void setAlias(string alias)
    {
        SdkTimer.Print("[mipush] setAlias \"" + alias + "\"");
        Answer(XLMiPushCMD.SET_ALIAS, "alias", alias);
    }

    public static void setAccount(string account)
    {
        SdkTimer.Print("[mipush] setAccount \"" + account + "\"");
        Answer(XLMiPushCMD.SET_ACCOUNT, "account", account);
    }

    public static void unsetAccount(string account)
    {
        SdkTimer.Print("[mipush] unsetAccount \"" + account + "\"");
        Answer(XLMiPushCMD.UNSET_ACCOUNT, "account", account);
    }

    private static void Answer(XLMiPushCMD cmd, string key, string value)
    {
        // An empty value is refused, as the service does.
        XLMiPushResult result = string.IsNullOrEmpty(value) ? XLMiPushResult.FAIL : XLMiPushResult.SUCCESS;
        Dictionary<string, object> data = new Dictionary<string, object> { { key, value } };
        SdkTimer.After(AnswerDelay, () => Send(cmd, result, data));
    }

    /// <summary>The phone's part: a notice arrives (tapped or passed through) with its description and extra fields.</summary>
    public static void Deliver(bool clicked, Dictionary<string, object> data)
    {
        Send(clicked ? XLMiPushCMD.NotificationClicked : XLMiPushCMD.PassThroughMessage, XLMiPushResult.SUCCESS, data);
    }

    private static void Send(XLMiPushCMD cmd, XLMiPushResult result, Dictionary<string, object> data)
    {
        SdkTimer.Print("[mipush] answers " + cmd + " " + result);
        if (pushCallback != null) pushCallback(cmd, result, data);
    }
}
