// The "login" scene (loaded by the code as "Login"): Canvas/UIRoot with UIRootManager, its main panel
// (UpPanel: Personal, PK, Encyclopedia) and its pop-up window.
using UnityEngine;

public class LoginScene : SceneDef
{
    public override string Name { get { return "login"; } }
    public override string UnityName { get { return "Login"; } }

    public override void Create(HostOptions options, HostSession session)
    {
        GameObject canvas = Build.Obj("Canvas");
        canvas.AddComponent<Canvas>();
        GameObject root = Build.Obj("UIRoot", canvas);
        UIRootManager manager = root.AddComponent<UIRootManager>();
        GameObject main = Build.Obj("MainPanel", root);
        GameObject up = Build.Obj("UpPanel", main);
        GameObject personal = Build.Obj("Personal", up);
        GameObject pk = Build.Obj("PK", up, false);
        Build.Obj("Encyclopedia", up);
        GameObject pop = Build.Obj("PopWindow", root);

        manager.transMainPanel = main.transform;
        SplashScene.Field(manager, "transPopWindow", pop.transform);
        SplashScene.Field(manager, "receiveInviteDlgPrefab", Resources.Load("Prefabs/UI/ReceiveInviteDlg"));
        SplashScene.Field(manager, "loginDlgPrefab", SplashScene.Prefab("LoginDlg"));
    }
}
