using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 公共方法
/// </summary>
public static class CommonFunc
{
    /// <summary>
    /// 显示提示消息: delay大于0时到时自动关闭, 否则点击关闭; 关闭后回调
    /// </summary>
    public static void ShowMessage(string message, float delay, Action callback)
    {
        GameObject go = new GameObject("MessageDlg", typeof(RectTransform));
        go.AddComponent<Canvas>();
        Text text = new GameObject("Text", typeof(RectTransform)).AddComponent<Text>();
        text.transform.SetParent(go.transform, false);
        text.text = message;
        MessageDlg dlg = go.AddComponent<MessageDlg>();
        dlg.Show(delay, callback);
    }

    /// <summary>
    /// 渠道: 推广链接带来的渠道(MobLink), 没有时为官方渠道
    /// </summary>
    public static string GetChannel()
    {
        return PlayerPrefs.GetString("mobchannel", "official");
    }

    /// <summary>
    /// 版本号字符串转为数字, 每段两位: "1.2.3" 为 10203
    /// </summary>
    public static int GetVersionNumWithString(string version)
    {
        int num = 0;
        foreach (string part in version.Split('.'))
        {
            num = num * 100 + int.Parse(part);
        }
        return num;
    }

    /// <summary>
    /// 是否正在玩游戏
    /// </summary>
    public static bool IsPlayingGame()
    {
        return NetManager.Instance().userData.bIsPlaying;
    }

    /// <summary>
    /// 是否可以播放音效
    /// </summary>
    public static bool EnablePlayAudio()
    {
        return NetManager.Instance().userData.audioSwitcher;
    }

    /// <summary>
    /// 是否可以播放背景音乐
    /// </summary>
    public static bool EnablePlayBackgroundMusic()
    {
        return NetManager.Instance().userData.musicSwitcher;
    }
}
