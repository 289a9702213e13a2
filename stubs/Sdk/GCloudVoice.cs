// Stand-in for the GVoice real-time voice SDK (gcloud_voice) under GVoiceController: one engine that
// opens and closes the mic and the speaker, and tells the app at its Poll which room members (by
// their voice member id) started or stopped speaking since the last Poll. MemberSpeaks is the other
// members' part: what the service hears from them. A fresh start makes a new engine.
using System.Collections.Generic;
using UnityEngine;

namespace gcloud_voice
{
    public class GCloudVoice
    {
        public const int GCLOUD_VOICE_SUCC = 0;

        /// <summary>members holds count pairs (voice member id, status): 0 stopped, 1 started, 2 still speaking.</summary>
        public delegate void MemberVoiceHandler(int[] members, int count);

        public event MemberVoiceHandler OnMemberVoice;

        private static GCloudVoice engine;
        private readonly List<int> heard = new List<int>();

        static GCloudVoice()
        {
            PlayerLoop.onReset += () => engine = null;
        }

        public static GCloudVoice GetEngine()
        {
            if (engine == null) engine = new GCloudVoice();
            return engine;
        }

        public int OpenMic() { SdkTimer.Print("[voice] mic open"); return GCLOUD_VOICE_SUCC; }

        public int CloseMic() { SdkTimer.Print("[voice] mic closed"); return GCLOUD_VOICE_SUCC; }

        public int OpenSpeaker() { SdkTimer.Print("[voice] speaker open"); return GCLOUD_VOICE_SUCC; }

        public int CloseSpeaker() { SdkTimer.Print("[voice] speaker closed"); return GCLOUD_VOICE_SUCC; }

        /// <summary>Another member starts or stops speaking; the app hears of it at its next Poll.</summary>
        public void MemberSpeaks(int memberid, bool speaking)
        {
            heard.Add(memberid);
            heard.Add(speaking ? 1 : 0);
        }

        public int Poll()
        {
            if (heard.Count > 0 && OnMemberVoice != null)
            {
                int[] members = heard.ToArray();
                heard.Clear();
                OnMemberVoice(members, members.Length / 2);
            }
            return GCLOUD_VOICE_SUCC;
        }
    }
}
