// The "hall" scene (loaded by the code as "Hall"): the hall's personal panel (PersonalDlg) with the
// diamond-to-gold exchange dialog open inside it.
using UnityEngine;
using UnityEngine.UI;

public class HallScene : SceneDef
{
    public override string Name { get { return "hall"; } }
    public override string UnityName { get { return "Hall"; } }

    public override void Create(HostOptions options, HostSession session)
    {
        GameObject canvas = Build.Obj("Canvas");
        canvas.AddComponent<Canvas>();
        GameObject personal = Build.Obj("PersonalDlg", canvas);
        LoginScene.GoldAndDiamond(personal.AddComponent<PersonalDlg>());
        ExchangeDlg(personal, true);
    }

    /// <summary>The exchange dialog: the amount typed, the gold it buys, exchange, close, recharge and ad buttons.</summary>
    public static void ExchangeDlg(GameObject parent, bool open)
    {
        GameObject go = Build.Obj("StoneExchangeGoldDlg", parent, open);
        StoneExchangeGoldDlg dlg = go.AddComponent<StoneExchangeGoldDlg>();
        GameObject bg = Build.Obj("ImageBG", go);
        Build.Text(bg, "TextNum", "可兑换的金币数：0");
        InputField input = Build.Obj("InputField", bg).AddComponent<InputField>();
        input.onValueChanged.AddPersistentListener(dlg, "OnValueChange");
        SplashScene.Field(dlg, "inputField", input);
        Build.Button(bg, "ButtonGo", dlg, "Go_Onclick");
        Build.Button(bg, "ButtonClose", dlg, "OnClick_CloseAddGold");
        Build.Button(bg, "ButtonRecharge", dlg, "OnClick_Recharge");
        Build.Button(bg, "ButtonAd", dlg, "OnClick_PlayAd");
    }
}
