/**
 * 地产大亨_动画管理: 游戏消息等一个动画播完再处理下一条
 * */
public class Art_AnimManager
{
    private static Art_AnimManager instance;

    /// <summary>
    /// 动画播完时通知 (游戏消息处理设置)
    /// </summary>
    public System.Action eventOnAnimFinished;

    /// <summary>
    /// Created lazily on first access, so every caller shares one instance and its handler.
    /// </summary>
    public static Art_AnimManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Art_AnimManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Does nothing when no handler is set; because the field is a plain delegate, assigning to it
    /// replaces any earlier handler.
    /// </summary>
    public void PlayAnimFinished()
    {
        if (eventOnAnimFinished != null)
        {
            eventOnAnimFinished();
        }
    }
}
