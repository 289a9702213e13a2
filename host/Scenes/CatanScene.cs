// The "catan" scene: the table (CatanIsland.GameControl with two players, seat 0 being the player),
// the bank trade, choose-resources and use-card dialogs, a map of tiles and roads with their
// highlight tags, and the MapScaler over the map. The dialogs are opened by "call X.PrepareView()"
// (their opener is no part of the code); their callbacks and the board's taps print.
using System.Collections.Generic;
using CatanIsland;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The catan scene's definition, returned by Name as "catan"; Create builds every object of the
/// scene in one pass.
/// </summary>
public class CatanScene : SceneDef
{
    public override string Name { get { return "catan"; } }

    /// <summary>
    /// The index plus one is the resource number passed by every resource button, so wood is "1"
    /// and stone is "5".
    /// </summary>
    private static readonly string[] resources = { "wood", "brick", "sheep", "rice", "stone" };

    public override void Create(HostOptions options, HostSession session)
    {
        // Prefabs: assets, kept under an inactive root as they are no part of the scene.
        GameObject prefabs = Build.Obj("Prefabs", (Transform)null, false);
        // The prefabs get a root with no parent that starts inactive, so their components stay
        // dormant until copies are made.
        GameObject countNum = Build.Image(prefabs, "CountNum").gameObject;
        GameObject useCard = Build.Image(prefabs, "UseCard").gameObject;
        useCard.AddComponent<CardControl>();

        GameObject game = Build.Obj("Game");
        GameControl gc = game.AddComponent<GameControl>();
        gc.Prefab_countNum = countNum;
        gc.Prefab_UseCard = useCard;
        gc.countNums = new List<Sprite>();
        // Ten sprites named "0" to "9", in index order.
        for (int i = 0; i < 10; i++) gc.countNums.Add(Build.Sprite("" + i));
        gc.CardImgs = new List<Sprite>();
        foreach (string c in new[] { "card_knight", "card_road", "card_harvest", "card_monopoly", "card_point" }) gc.CardImgs.Add(Build.Sprite(c));
        gc.playerControls = new List<CatanPlayerControl>();
        // Each seat gets a child object of Game with a CatanPlayerControl.
        for (int seat = 0; seat < 2; seat++) gc.playerControls.Add(Build.Add<CatanPlayerControl>(Build.Obj("Player" + seat, game)));
        CatanPlayerControl me = gc.playerControls[0];
        // Seat 0 begins with resources to spend, so the trade and choose dialogs have amounts to
        // show.
        me.wood = 12; me.brick = 2; me.sheep = 3; me.rice = 1; me.stone = 4;
        // In the port icon order set up in CreateBuyView, 2 is the brick port and 6 is the
        // any-resource port.
        me.reachPorts = new List<int> { 2, 6 };
        int[] types = { 1, 2, 3, 4, 5, 1 };
        bool[] usable = { true, false, true, true, false, true };
        // Six cards of types 1 to 5, with type 1 twice; the cards of types 2 and 5 cannot be used.
        for (int i = 0; i < types.Length; i++) me.cards.Add(new CardBean { cardType = types[i], canUse = usable[i] });
        // Seat 0 is both the player and the one whose turn it is.
        gc.meSeat = 0;
        gc.turnSeat = 0;

        GameObject canvas = Build.Obj("Canvas");
        canvas.AddComponent<Canvas>();
        CreateBuyView(canvas, gc, session);
        CreateChooseView(canvas, gc, session);
        CreateCardsView(canvas, gc, session);
        CreateMap(session);
    }

    /// <summary>A resource button: child 0 holds the digit images, child 1 the count as text.</summary>
    private static GameObject CountButton(GameObject parent, string name, Object target, string method, string arg, float x, float y)
    {
        // The button is wired through Build.Button to call method on target with arg when clicked.
        GameObject b = Build.Button(parent, name, target, method, arg).gameObject;
        b.GetComponent<Image>().sprite = Build.Sprite(name);
        b.transform.localPosition = Build.V(x, y);
        // Nums is created before Num, so they become children 0 and 1 as stated above.
        Build.Obj("Nums", b);
        Build.Text(b, "Num", "0");
        return b;
    }

    private static void CreateBuyView(GameObject canvas, GameControl gc, HostSession session)
    {
        GameObject view = Build.Obj("BuyView", canvas);
        ViewBuyResourceControl v = view.AddComponent<ViewBuyResourceControl>();
        v.gameControl = gc;
        v.Btns = new List<GameObject>();
        v.Btn_Copys = new List<GameObject>();
        GameObject bank = Build.Obj("Bank", view), own = Build.Obj("Own", view);
        for (int i = 0; i < 5; i++)
        {
            // Bank buttons get only their icon, while the own-side copies below also get count
            // children.
            Button b = Build.Button(bank, resources[i], v, "ResourceClick", "" + (i + 1));
            b.GetComponent<Image>().sprite = Build.Sprite(resources[i]);
            v.Btns.Add(b.gameObject);
            // The own-side copies sit in a row 100 apart: x = 0, 100, 200, 300 and 400.
            v.Btn_Copys.Add(CountButton(own, resources[i], v, "ResourceCopyClick", "" + (i + 1), i * 100, 0));
        }
        v.img_bank = Build.Image(view, "BankChoice");
        v.img_bank.gameObject.SetActive(false);
        v.img_own = Build.Image(view, "OwnChoice");
        // OwnChoice gets the same Nums and Num children as a count button.
        Build.Obj("Nums", v.img_own.gameObject);
        Build.Text(v.img_own.gameObject, "Num", "0");
        v.img_own.gameObject.SetActive(false);
        v.text_percent = Build.Text(view, "Percent");
        // Port icons: ports 1..5 (one resource each) and 6 (any), then the bank's own 4:1.
        GameObject ports = Build.Obj("Ports", view);
        v.chooseIcons = new List<GameObject>();
        // The list order puts icon indexes 0 to 4 on the single-resource ports, 5 on the any port
        // and 6 on the bank.
        foreach (string p in new[] { "port_wood", "port_brick", "port_sheep", "port_rice", "port_stone", "port_any", "bank" })
            v.chooseIcons.Add(Build.Image(ports, p, p).gameObject);
        v.Btn_Sure = Build.Button(view, "Sure", v, "Btn_sure_Click");
        // Sure starts disabled.
        v.Btn_Sure.interactable = false;
        Build.Button(view, "Close", v, "CloseView");
        // The confirm callback prints the amount and list it receives instead of making a trade.
        v.sureBtnClickCallback = session.Printer<System.Action<int, List<int>>>("sureBtnClickCallback");
    }

    private static void CreateChooseView(GameObject canvas, GameControl gc, HostSession session)
    {
        GameObject view = Build.Obj("ChooseView", canvas);
        ViewChooseResourcesControl v = view.AddComponent<ViewChooseResourcesControl>();
        v.gameControl = gc;
        // The first of the title images is the discard title; chooseMax caps the picks at three.
        v.chooseType = 1;
        v.chooseMax = 3;
        v.titleView = Build.Obj("Titles", view).transform;
        foreach (string t in new[] { "title_discard", "title_monopoly", "title_harvest" }) Build.Image(v.titleView.gameObject, t, t);
        v.text_info = Build.Text(view, "Info");
        v.Btns = new List<GameObject>();
        v.Btn_Copys = new List<GameObject>();
        GameObject have = Build.Obj("Have", view), chosen = Build.Obj("Chosen", view);
        for (int i = 0; i < 5; i++)
        {
            v.Btns.Add(CountButton(have, resources[i], v, "ResourceClick", "" + (i + 1), i * 100, 0));
            // Chosen buttons wait hidden and slide up 100 when first picked.
            GameObject copy = CountButton(chosen, resources[i], v, "ResourceCopyClick", "" + (i + 1), i * 100, 0);
            // The copies start hidden, as the comment above explains.
            copy.SetActive(false);
            v.Btn_Copys.Add(copy);
        }
        v.Btn_Sure = Build.Button(view, "Sure", v, "Btn_sure_Click");
        v.Btn_Sure.interactable = false;
        v.Btn_Cancel = Build.Button(view, "Cancel", v, "Btn_cancel_Click");
        // Same printing callback signature as the bank trade.
        v.sureBtnClickCallback = session.Printer<System.Action<int, List<int>>>("sureBtnClickCallback");
    }

    private static void CreateCardsView(GameObject canvas, GameControl gc, HostSession session)
    {
        GameObject view = Build.Obj("CardsView", canvas);
        ViewUseCardControl v = view.AddComponent<ViewUseCardControl>();
        v.gameControl = gc;
        // Seven slots, the centre one (3) the largest.
        GameObject slots = Build.Obj("Slots", view);
        v.showCardViews = new List<Transform>();
        v.showCardScales = new List<Vector3>();
        float[] scales = { 0.5f, 0.7f, 0.85f, 1f, 0.85f, 0.7f, 0.5f };
        for (int i = 0; i < 7; i++)
        {
            GameObject slot = Build.Obj("Slot" + i, slots);
            // Slots are 150 apart, from x = -450 at slot 0 to 450 at slot 6.
            slot.transform.localPosition = Build.V((i - 3) * 150, 0);
            v.showCardViews.Add(slot.transform);
            // The scales match the slot positions symmetrically, from 0.5 at both ends to 1 in the
            // middle.
            v.showCardScales.Add(new Vector3(scales[i], scales[i], 1));
        }
        v.Btn_Sure = Build.Button(view, "Sure", v, "Btn_sure_Click");
        v.Btn_Sure.interactable = false;
        v.Btn_Left = Build.Button(view, "Left", v, "Btn_Left_Click");
        // Left starts disabled and Right enabled.
        v.Btn_Left.interactable = false;
        v.Btn_Right = Build.Button(view, "Right", v, "Btn_Right_Click");
        Build.Button(view, "Close", v, "CloseView");
        v.sureBtnClickCallback = session.Printer<System.Action<int>>("sureBtnClickCallback");
    }

    private static void CreateMap(HostSession session)
    {
        GameObject map = Build.Obj("Map");
        GameObject points = Build.Obj("Points", map), tags = Build.Obj("Tags", map);
        List<BuildControl> pts = new List<BuildControl>();
        // Four build points, shared by every tile and road made below.
        for (int i = 0; i < 4; i++) pts.Add(Build.Obj("Point" + i, points).AddComponent<BuildControl>());
        // Tiles and roads hold only their placed piece as a child, so their tags live under Tags.
        for (int i = 0; i < 3; i++)
        {
            Button b = Build.Button(map, "Pice" + i);
            // The component is named PiceCoontrol as written.
            PiceCoontrol pice = b.gameObject.AddComponent<PiceCoontrol>();
            // The click listener is persistent, so it calls ClickPice on the tile when the button
            // is clicked.
            b.onClick.AddPersistentListener(pice, "ClickPice");
            pice.num = i + 1;
            pice.resourceType = i;
            // Each tile gets its own copy of the list of all four points.
            pice.buildControls = new List<BuildControl>(pts);
            pice.HightlightTagControl = Tag(tags, "PiceTag" + i);
            // The callback prints the tile's name and number, such as "clickBuildCallback(Pice0,
            // num 1)".
            pice.clickBuildCallback = p => session.Print("[callback] clickBuildCallback(" + p.name + ", num " + p.num + ")");
        }
        // The robber is placed on the middle tile.
        Build.Obj("Robber", map.transform.Find("Pice1"));
        for (int i = 0; i < 2; i++)
        {
            Button b = Build.Button(map, "Road" + i);
            RoadControl road = b.gameObject.AddComponent<RoadControl>();
            b.onClick.AddPersistentListener(road, "ClickRoad");
            // Road i links point i to point i + 1: Road0 joins Point0 and Point1, and Road1 joins
            // Point1 and Point2.
            road.leftBuildControl = pts[i];
            road.rightBuildControl = pts[i + 1];
            road.HightlightTagControl = Tag(tags, "RoadTag" + i);
            road.clickRoadCallback = r => session.Print("[callback] clickRoadCallback(" + r.name + ", seat " + r.playerSeat + ")");
        }
        // Only Road1 gets a seat and a placed piece; Road0 keeps the default playerSeat.
        map.transform.Find("Road1").GetComponent<RoadControl>().playerSeat = 0;
        Build.Obj("RoadPiece", map.transform.Find("Road1"));

        MapScaler scaler = Build.Obj("MapScaler").AddComponent<MapScaler>();
        scaler.isOpen = true;
        scaler.targetTransform = map.transform;
        scaler.minSize = 0.5f;
        scaler.maxSize = 2f;
        // The scaler's range limits are set as pairs: x from -4 to 4 and y from -3 to 3.
        scaler.xRange = new float[] { -4, 4 };
        scaler.yRange = new float[] { -3, 3 };
    }

    private static ChooseTagControl Tag(GameObject parent, string name)
    {
        // The highlight starts hidden.
        GameObject tag = Build.Image(parent, name, "highlight").gameObject;
        tag.SetActive(false);
        return tag.AddComponent<ChooseTagControl>();
    }
}
