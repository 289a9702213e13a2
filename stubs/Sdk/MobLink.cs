// Stand-in for the MobLink SDK's com.moblink.unity3d.MobLink: the restore listener gets the link
// the phone opened the app with, when the app asks for it (updateIntent) or at once if the app is
// already listening; Open is the phone's part.
namespace com.moblink.unity3d
{
    public static class MobLink
    {
        public delegate void RestoreSceneHandler(MobLinkScene scene);

        private static RestoreSceneHandler listener;
        private static MobLinkScene pending;

        static MobLink()
        {
            UnityEngine.PlayerLoop.onReset += () => { listener = null; pending = null; };
        }

        public static void setRestoreSceneListener(RestoreSceneHandler handler) { listener = handler; }

        /// <summary>The app asks for the link it was opened with.</summary>
        public static void updateIntent()
        {
            if (listener == null || pending == null) return;
            MobLinkScene scene = pending;
            pending = null;
            SdkTimer.Print("[moblink] restores scene " + scene.path);
            listener(scene);
        }

        /// <summary>The phone's part: the app is opened from a link.</summary>
        public static void Open(MobLinkScene scene)
        {
            pending = scene;
            SdkTimer.Print("[moblink] app opened from link " + scene.path);
            if (listener != null) updateIntent();
        }
    }
}
