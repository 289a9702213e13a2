using System.Collections.Generic;
using gcloud_voice;
using UnityEngine;

/// <summary>
/// 实时语音: 包装语音服务, 开关麦克风和喇叭; 服务报告的发言状态写进房间成员列表, 再通知界面刷新. 跨场景常驻.
/// </summary>
public class GVoiceController : MonoBehaviour
{
    public delegate void RefreshSpeakerCallback();

    private static GVoiceController instance;

    private GCloudVoice voiceEngine;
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
        voiceEngine = GCloudVoice.GetEngine();
        voiceEngine.OnMemberVoice += OnMemberVoice;
        voiceEngine.OpenSpeaker();
    }

    void Update()
    {
        voiceEngine.Poll();
    }

    public void InitCallback(RefreshSpeakerCallback callback)
    {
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
            voiceEngine.OpenMic();
        }
        else
        {
            voiceEngine.CloseMic();
        }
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
            voiceEngine.OpenSpeaker();
        }
        else
        {
            voiceEngine.CloseSpeaker();
        }
        return isSpeakerOn;
    }

    //语音服务报告谁开始或停止发言: (语音成员ID, 状态)对, 状态0为停止
    private void OnMemberVoice(int[] members, int count)
    {
        List<RoomMemberData> memberList = NetManager.Instance().userData.roomMemberDataList;
        for (int i = 0; i < count; i++)
        {
            foreach (RoomMemberData member in memberList)
            {
                if (member.voiceMemberID == members[i * 2])
                {
                    member.speakStatus = members[i * 2 + 1] != 0;
                }
            }
        }
        if (refreshSpeakerCallback != null)
        {
            refreshSpeakerCallback();
        }
    }
}
