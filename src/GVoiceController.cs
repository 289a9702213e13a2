/*
 * Singleton created on the first Instance call and kept across scenes. Awake subscribes to the
 * voice service's speaking event and opens the speaker, and Update calls Poll every frame. The mic
 * and speaker flags mirror what was last requested of the service. Speaking reports update
 * matching room members in NetManager's user data, then the single registered callback lets the UI
 * redraw.
 */
using VoiceSdk;
using UnityEngine;

/// <summary>
/// 实时语音: 包装语音服务, 开关麦克风和喇叭; 服务报告的发言状态写进房间成员列表, 再通知界面刷新. 跨场景常驻.
/// </summary>
public class GVoiceController : MonoBehaviour
{
    public delegate void RefreshSpeakerCallback();

    private static GVoiceController instance;

    private VoiceService voiceService;
    private RefreshSpeakerCallback refreshSpeakerCallback;
    private bool isMicOn = false;       // 麦克风默认关闭
    private bool isSpeakerOn = true;    // 喇叭默认打开

    public static GVoiceController Instance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("GVoiceController");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<GVoiceController>();
        }
        return instance;
    }

    void Awake()
    {
        voiceService = VoiceService.Instance();
        voiceService.onMemberSpeaking += OnMemberSpeaking;
        // Matches the default isSpeakerOn value of true.
        voiceService.OpenSpeaker();
    }

    void Update()
    {
        voiceService.Poll();
    }

    public void InitCallback(RefreshSpeakerCallback callback)
    {
        // Replaces any earlier callback, so only one screen is notified.
        refreshSpeakerCallback = callback;
    }

    public bool GetMicStatus()
    {
        return isMicOn;
    }

    public bool GetSpeakerStatus()
    {
        return isSpeakerOn;
    }

    /// <summary>
    /// 开关麦克风, 返回开关后的状态; 开着麦克风就是自己在讲话
    /// </summary>
    public bool SwitchMic()
    {
        isMicOn = !isMicOn;
        if (isMicOn)
        {
            voiceService.OpenMic();
        }
        else
        {
            voiceService.CloseMic();
        }
        // Mirrors the mic state into user data as this player's speaking flag.
        NetManager.Instance().userData.rtmpSpeaking = isMicOn;
        return isMicOn;
    }

    /// <summary>
    /// 开关喇叭, 返回开关后的状态
    /// </summary>
    public bool SwitchSpeaker()
    {
        isSpeakerOn = !isSpeakerOn;
        if (isSpeakerOn)
        {
            voiceService.OpenSpeaker();
        }
        else
        {
            voiceService.CloseSpeaker();
        }
        return isSpeakerOn;
    }

    //语音服务报告某成员(语音成员ID)开始或停止发言
    private void OnMemberSpeaking(int voiceMemberID, bool speaking)
    {
        foreach (RoomMemberData member in NetManager.Instance().userData.roomMemberDataList)
        {
            // Every member with this voice id is updated; an id that matches no member changes
            // nothing.
            if (member.voiceMemberID == voiceMemberID)
            {
                member.speakStatus = speaking;
            }
        }
        // The callback is invoked even when no member matched.
        if (refreshSpeakerCallback != null)
        {
            refreshSpeakerCallback();
        }
    }
}
