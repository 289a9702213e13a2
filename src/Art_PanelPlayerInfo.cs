using UnityEngine;

/**
 * 地产大亨_玩家信息面板, 子物体 Info
 * */
public class Art_PanelPlayerInfo : MonoBehaviour
{
    public int playerId;    // 面板上的玩家 (游戏消息设置)

    /// <summary>
    /// 面板在画布中线的左边
    /// </summary>
    public bool IsLocateLeft()
    {
        return transform.position.x < GetComponentInParent<Canvas>().transform.position.x;
    }

    public int GetPlayerID()
    {
        return playerId;
    }
}
