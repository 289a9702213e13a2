/*
 * Process-wide singleton created on the first Instance call and kept across scenes. It owns the
 * player data, the system config and a lazily opened TCP connection to the game server. Room
 * requests are built as JSON objects and written as newline-terminated lines on that connection,
 * which is reopened whenever it is missing or disconnected. Awake seeds the sound switches from
 * local preferences.
 */
using System;
using System.Net.Sockets;
using System.Text;
using LitJson;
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
    private TcpClient gameServer;               // 游戏服务器连接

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
    /// 离开当前房间: 告知游戏服务器(连不上也照样离开), 不再在房间和游戏中
    /// </summary>
    public void RequestLeaveRoom()
    {
        JsonData msg = new JsonData();
        msg["cmd"] = "leaveroom";
        msg["userid"] = userData.userid;
        msg["roomid"] = userData.curRoomData.roomid;
        // Only SocketException is caught, so the local room state below is still cleared when the
        // server cannot be reached.
        try
        {
            SendToGameServer(msg);
        }
        catch (SocketException e)
        {
            Debug.Log("game server unreachable: " + e.Message);
        }
        Debug.Log("leave room " + userData.curRoomData.roomid);
        // -1 marks that there is no current room.
        userData.curRoomData.roomid = -1;
        userData.roomMemberDataList.Clear();
        userData.bIsPlaying = false;
    }

    /// <summary>
    /// 以普通模式加入房间: 通过游戏服务器
    /// </summary>
    public void JumpIntoRoomForNormalMode(int gameid, int roomid, string password)
    {
        JsonData msg = new JsonData();
        msg["cmd"] = "joinroom";
        msg["userid"] = userData.userid;
        msg["gameid"] = gameid;
        msg["roomid"] = roomid;
        // A null password is sent as an empty string, so the field is always present.
        msg["password"] = password ?? string.Empty;
        SendToGameServer(msg);
    }

    /// <summary>
    /// 发一条消息(一行JSON)给游戏服务器, 地址来自设置GAMEHALL_GAME_SERVER(主机:端口), 默认本机
    /// </summary>
    public void SendToGameServer(JsonData msg)
    {
        // Reconnects when no client exists yet or the last one reports that it is disconnected.
        if (gameServer == null || !gameServer.Connected)
        {
            string address = Environment.GetEnvironmentVariable("GAMEHALL_GAME_SERVER");
            if (string.IsNullOrEmpty(address))
            {
                address = "127.0.0.1:8091";
            }
            int colon = address.LastIndexOf(':');
            gameServer = new TcpClient(address.Substring(0, colon), int.Parse(address.Substring(colon + 1)));
        }
        // The trailing newline separates messages on the stream.
        byte[] line = Encoding.UTF8.GetBytes(msg.ToJson() + "\n");
        gameServer.GetStream().Write(line, 0, line.Length);
    }
}
