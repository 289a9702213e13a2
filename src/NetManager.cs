using UnityEngine;

/// <summary>
/// 网络管理: 持有玩家数据和系统配置, 跨场景常驻
/// </summary>
public class NetManager : MonoBehaviour
{
    private static NetManager instance;

    public UserData userData;                   // 玩家数据
    public SystemConfigData systemConfigData;   // 系统配置数据
    public NetSendMsg netSendMsg = new NetSendMsg(); // 发往游戏服务器的消息

    public static NetManager Instance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("NetManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<NetManager>();
        }
        return instance;
    }

    void Awake()
    {
        userData = new UserData();
        // 音效和音乐开关来自本地设置, 默认打开
        userData.audioSwitcher = PlayerPrefs.GetInt("audioSwitcher", 1) == 1;
        userData.musicSwitcher = PlayerPrefs.GetInt("musicSwitcher", 1) == 1;
        systemConfigData = new SystemConfigData();
    }

    /// <summary>
    /// 离开当前房间: 不再在房间和游戏中
    /// </summary>
    public void RequestLeaveRoom()
    {
        Debug.Log("leave room " + userData.curRoomData.roomid);
        userData.curRoomData.roomid = -1;
        userData.roomMemberDataList.Clear();
        userData.bIsPlaying = false;
    }
}
