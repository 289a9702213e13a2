// Stand-in for Fabric's Answers analytics (Fabric.Answers): a custom event is recorded, here printed.
using System.Collections.Generic;
using System.Linq;

namespace Fabric.Answers
{
    public class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
        {
            string attributes = customAttributes == null ? "" : string.Join(", ", customAttributes.Select(p => p.Key + "=" + p.Value));
            SdkTimer.Print("[answers] " + eventName + " {" + attributes + "}");
        }
    }
}
