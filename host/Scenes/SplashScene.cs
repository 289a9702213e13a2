// The "splash" scene (loaded by the code as "Splash"): the splash object with its picture, SplashCtrl,
// AsyncImageDownload and a hidden reload button. It also registers the hall's Resources prefabs and
// the phone's commands: `push click|pass key=value…` (a notice: description=…, the rest its extra
// fields) and `link PATH key=value…` (the app is opened from a MobLink link).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using com.moblink.unity3d;
using UnityEngine;
using UnityEngine.UI;

public class SplashScene : SceneDef
{
    public override string Name { get { return "splash"; } }
    public override string UnityName { get { return "Splash"; } }

    private static GameObject prefabs;

    /// <summary>A prefab: an object kept out of the scene (under an inactive holder).</summary>
    public static GameObject Prefab(string name) { return Build.Obj(name, prefabs); }

    /// <summary>Sets a serialized field, public or private, as the scene file does.</summary>
    public static void Field(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    public override void RegisterResources(HostSession session)
    {
        prefabs = Build.Obj("Prefabs", (Transform)null, false);
        Object.DontDestroyOnLoad(prefabs);
        Resources.Register("Prefabs/UI/GlobalListener", Prefab("GlobalListener"));

        GameObject invite = Prefab("ReceiveInviteDlg");
        invite.AddComponent<Canvas>();
        ReceiveInviteDlg dlg = invite.AddComponent<ReceiveInviteDlg>();
        Field(dlg, "textMessage", Build.Text(invite, "TextMessage"));
        Build.Button(invite, "ButtonAccept", dlg, "OnClick_Accept");
        Build.Button(invite, "ButtonRefuse", dlg, "OnClick_Refuse");
        Resources.Register("Prefabs/UI/ReceiveInviteDlg", invite);

        session.commands["push"] = rest =>
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            Dictionary<string, object> extra = new Dictionary<string, object>();
            foreach (KeyValuePair<string, string> p in Pairs(rest))
            {
                if (p.Key == "description") data[p.Key] = p.Value;
                else extra[p.Key] = p.Value;
            }
            data["extra"] = extra;
            XLMiPush.Deliver(!rest.StartsWith("pass"), data);
        };
        session.commands["link"] = rest =>
        {
            Hashtable customParams = null;
            foreach (KeyValuePair<string, string> p in Pairs(rest))
            {
                if (customParams == null) customParams = new Hashtable();
                customParams[p.Key] = p.Value;
            }
            MobLink.Open(new MobLinkScene { path = rest.Split(' ')[0], customParams = customParams });
        };
    }

    /// <summary>The key=value or key="some text" pairs of a command line.</summary>
    private static IEnumerable<KeyValuePair<string, string>> Pairs(string rest)
    {
        foreach (Match m in Regex.Matches(rest, "(\\w+)=(?:\"([^\"]*)\"|(\\S*))"))
        {
            yield return new KeyValuePair<string, string>(m.Groups[1].Value, m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);
        }
    }

    public override void Create(HostOptions options, HostSession session)
    {
        GameObject canvas = Build.Obj("Canvas");
        canvas.AddComponent<Canvas>();
        GameObject splash = Build.Obj("Splash", canvas);
        splash.AddComponent<Image>();
        SplashCtrl ctrl = splash.AddComponent<SplashCtrl>();
        splash.AddComponent<AsyncImageDownload>();
        Field(ctrl, "mobLink", Prefab("mobLink"));
        Build.Button(splash, "ReloadButton", ctrl, "OnClick_ReloadGetSystemConfig").gameObject.SetActive(false);
    }
}
