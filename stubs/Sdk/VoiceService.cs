// Stand-in for the real-time voice service that GVoiceController wraps: it opens and closes the mic
// and the speaker, and when the app polls it, it reports which room members (by their voice member
// id) started or stopped speaking since the last poll. MemberSpeaks is the other members' part:
// what the service hears from them. A fresh start makes a new service.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VoiceSdk
{
    public class VoiceService
    {
        private static VoiceService instance;
        private readonly List<KeyValuePair<int, bool>> heard = new List<KeyValuePair<int, bool>>();

        /// <summary>A member (voice member id) started (true) or stopped (false) speaking.</summary>
        public event Action<int, bool> onMemberSpeaking;

        static VoiceService()
        {
            PlayerLoop.onReset += () => instance = null;
        }

        public static VoiceService Instance()
        {
            if (instance == null) instance = new VoiceService();
            return instance;
        }

        public void OpenMic() { SdkTimer.Print("[voice] mic open"); }
        public void CloseMic() { SdkTimer.Print("[voice] mic closed"); }
        public void OpenSpeaker() { SdkTimer.Print("[voice] speaker open"); }
        public void CloseSpeaker() { SdkTimer.Print("[voice] speaker closed"); }

        public void MemberSpeaks(int memberid, bool speaking)
        {
            heard.Add(new KeyValuePair<int, bool>(memberid, speaking));
        }

        public void Poll()
        {
            List<KeyValuePair<int, bool>> reports = new List<KeyValuePair<int, bool>>(heard);
            heard.Clear();
            foreach (KeyValuePair<int, bool> report in reports)
            {
                if (onMemberSpeaking != null) onMemberSpeaking(report.Key, report.Value);
            }
        }
    }
}
