// Stand-in for the MobLink SDK's com.moblink.unity3d.MobLinkScene: the link the app was opened
// with, its path and its parameters.
using System.Collections;

namespace com.moblink.unity3d
{
    public class MobLinkScene
    {
        public string path;
        public Hashtable customParams;
    }
}
