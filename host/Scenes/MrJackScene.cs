// The "mrjack" scene: the main UI with its block layer and mask, the map with its chess pieces and
// end-round button, and the role and innocent card lists with their titles. The game's message
// handling, which drives MrJack_GameDefaultManager, is not in the code: `set`/`call` on
// MrJack_GameDefaultManager.Instance play it.
using UnityEngine;
using UnityEngine.UI;

public class MrJackScene : SceneDef
{
    public override string Name { get { return "mrjack"; } }

    public override void Create(HostOptions options, HostSession session)
    {
        // A fresh manager for this game; the map hands itself and its chess pieces to it when it wakes.
        MrJack_GameDefaultManager.Instance = null;
        GameObject canvas = Build.Obj("Canvas");
        canvas.AddComponent<Canvas>();
        GameObject main = Build.Obj("PanelMain", canvas);
        MrJack_PanelMainUIController ui = main.AddComponent<MrJack_PanelMainUIController>();

        GameObject mapObj = Build.Obj("Map", main);
        MrJack_Map map = mapObj.AddComponent<MrJack_Map>();
        GameObject chess = Build.Obj("Chess", mapObj);
        foreach (string piece in new[] { "cap0", "cap1", "Holmes", "Goodlay" }) Build.Image(chess, piece, piece);
        map._endRoundBtn = Build.Button(mapObj, "EndRoundBtn");
        map._endRoundBtn.interactable = false;

        GameObject lists = Build.Obj("CardList", main);
        MrJack_UICardListController listController = lists.AddComponent<MrJack_UICardListController>();
        listController._roleCardListScript = CardList(lists, "RoleCardList", "角色牌");
        listController._innocentCardListScript = CardList(lists, "InnocentCardList", "无辜者牌");

        GameObject block = Build.Obj("L_Canoperate", main, false);
        block.AddComponent<Image>();
        ui.layers = new[] { block };
        ui.PanelMask = Build.Obj("PanelMask", main, false);
        ui.PanelMask.AddComponent<Image>();
    }

    private static MrJack_UICardList CardList(GameObject parent, string name, string title)
    {
        GameObject go = Build.Obj(name, parent);
        MrJack_UICardList list = go.AddComponent<MrJack_UICardList>();
        list._title = Build.Text(go, "Title", title);
        return list;
    }
}
