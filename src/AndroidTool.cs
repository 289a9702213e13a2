using com.moblink.unity3d;

/// <summary>
/// 安卓相关的调用
/// </summary>
public static class AndroidTool
{
    /// <summary>
    /// 取打开应用的链接(MobLink场景), 交给MobLink的还原监听
    /// </summary>
    public static void GetMobScene()
    {
        MobLink.updateIntent();
    }
}
