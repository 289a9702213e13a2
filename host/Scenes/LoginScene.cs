// The "login" scene (loaded by the code as "Login"): Canvas/UIRoot with UIRootManager, its main panel
// (UpPanel: Personal, PK (hidden), Encyclopedia, SupportDlg with the VIP list) and its pop-up window
// (SetTitleDlg and StoneExchangeGoldDlg, both closed).
using UnityEngine;
using UnityEngine.UI;

public class LoginScene : SceneDef
{
    public override string Name { get { return "login"; } }
    public override string UnityName { get { return "Login"; } }

    /// <summary>
    /// Builds Canvas &gt; UIRoot &gt; MainPanel &gt; UpPanel, with PopWindow as a second child of
    /// UIRoot, then gives UIRootManager the MainPanel and PopWindow transforms and its two dialog
    /// prefabs.
    /// </summary>
    public override void Create(HostOptions options, HostSession session)
    {
        GameObject canvas = Build.Obj("Canvas");
        canvas.AddComponent<Canvas>();
        GameObject root = Build.Obj("UIRoot", canvas);
        UIRootManager manager = root.AddComponent<UIRootManager>();
        GameObject main = Build.Obj("MainPanel", root);
        GameObject up = Build.Obj("UpPanel", main);
        // Personal and PK both go through GoldAndDiamond, so each panel gets its own TextGold and
        // TextDiamond children, starting at "0".
        GoldAndDiamond(Build.Obj("Personal", up).AddComponent<MainUI_PersonalDlg>());
        GoldAndDiamond(Build.Obj("PK", up, false).AddComponent<PKGameDlg>());
        Build.Obj("Encyclopedia", up);
        Support(up);
        GameObject pop = Build.Obj("PopWindow", root);
        Titles(pop);
        // The stone-to-gold exchange dialog comes from HallScene.ExchangeDlg and is passed false,
        // like the other closed pop-up.
        HallScene.ExchangeDlg(pop, false);

        manager.transMainPanel = main.transform;
        SplashScene.Field(manager, "transPopWindow", pop.transform);
        // The invite dialog prefab is loaded from Resources by path, while the login dialog comes
        // from SplashScene.Prefab.
        SplashScene.Field(manager, "receiveInviteDlgPrefab", Resources.Load("Prefabs/UI/ReceiveInviteDlg"));
        SplashScene.Field(manager, "loginDlgPrefab", SplashScene.Prefab("LoginDlg"));
    }

    /// <summary>The gold and diamond texts of a personal panel.</summary>
    public static void GoldAndDiamond(MonoBehaviour panel)
    {
        // The parameter is a MonoBehaviour rather than one panel type, so both MainUI_PersonalDlg
        // and PKGameDlg can use it; the texts are created under the panel's own GameObject.
        SplashScene.Field(panel, "textGold", Build.Text(panel.gameObject, "TextGold", "0"));
        SplashScene.Field(panel, "textDiamond", Build.Text(panel.gameObject, "TextDiamond", "0"));
    }

    private static void Support(GameObject up)
    {
        GameObject go = Build.Obj("SupportDlg", up);
        SupportDlg dlg = go.AddComponent<SupportDlg>();
        // AsyncImageDownload sits on the same GameObject as SupportDlg, next to the list Content
        // and a return button wired to OnClick_Return.
        go.AddComponent<AsyncImageDownload>();
        SplashScene.Field(dlg, "Content", Build.Obj("Content", go).transform);
        Build.Button(go, "ButtonReturn", dlg, "OnClick_Return");

        // VIPItem template: a clickable ImageBg, an icon, a Textvipdays label and a Button with a
        // child Text; it becomes the dialog's itemPrefab.
        GameObject item = SplashScene.Prefab("VIPItem");
        Build.Button(item, "ImageBg");
        Build.Image(item, "ImageIcon");
        Build.Text(item, "Textvipdays");
        Build.Text(Build.Button(item, "Button").gameObject, "Text");
        SplashScene.Field(dlg, "itemPrefab", item);

        GameObject tip = SplashScene.Prefab("ImageTipPrefab");
        GameObject box = Build.Obj("ImageTip", tip);
        Build.Button(box, "ButtonZhifubao");
        Build.Button(box, "ButtonWechat");
        Build.Button(box, "ButtonClose");
        SplashScene.Field(dlg, "ImageTip", tip);
    }

    private static void Titles(GameObject pop)
    {
        GameObject go = Build.Obj("SetTitleDlg", pop, false);
        SetTitleDlg dlg = go.AddComponent<SetTitleDlg>();
        dlg.btnOn = Build.Sprite("btn_on");
        dlg.btnOff = Build.Sprite("btn_off");
        LoopVerticalScrollRect list = Build.Obj("Loop Vertical Scroll Rect", Build.Obj("ImageBG", go)).AddComponent<LoopVerticalScrollRect>();
        list.content = (RectTransform)Build.Obj("Content", list.gameObject).transform;
        // The scroll rect sits under ImageBG, and its Content child becomes the list content; rows
        // come from cellPrefab, which is set at the end once the row template exists.
        list.viewCount = 3;
        SplashScene.Field(dlg, "scrollRect", list);

        GameObject row = SplashScene.Prefab("TitleItem");
        TitleItemInPK item = row.AddComponent<TitleItemInPK>();
        // The row's click is a persistent listener that calls OnClick_Choose on the row's own
        // TitleItemInPK; its check image starts with the same btn_off sprite the dialog keeps.
        row.AddComponent<Button>().onClick.AddPersistentListener(item, "OnClick_Choose");
        SplashScene.Field(item, "textName", Build.Text(row, "TextName"));
        item.imgBtn = Build.Image(row, "ImageCheck", "btn_off");
        list.cellPrefab = row;
    }
}
