using UnityEngine;

/// <summary>
/// 设备相关设置
/// </summary>
public static class SysInfo
{
    /// <summary>
    /// 设置屏幕方向
    /// </summary>
    public static void SetScreenOrientation(ScreenOrientation orientation)
    {
        Screen.orientation = orientation;
    }
}
