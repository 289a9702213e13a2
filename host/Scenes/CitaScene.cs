// The "cita" scene: the hero-drafting city-building game (--mode single|tutorial|watch|online,
// --players N). It holds the judge of the single-player game (RobotGameJudge), the audio and sprite
// managers, the client (Canvas/Game) with its panels and seven player panel slots, the hand, the
// card-skill hint, the top panel, the voice panel (mic and speaker), the tutorial (GameGuide, one
// child overlay a step) and the robot and hand-card prefabs. The run mode and the room's player count
// (and online, its members) are set as the hall would set them before loading the scene.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cita scene's definition; Create sets the run mode and the room data before building the
/// judge, the managers and the client's UI.
/// </summary>
public class CitaScene : SceneDef
{
    public override string Name { get { return "cita"; } }

    /// <summary>
    /// One hint per tutorial step, in step order; each becomes the text of the overlay StepN.
    /// </summary>
    private static readonly string[] StepHints = {
        "公告", "选择英雄", "点击拿金币或卡牌", "拿金币", "选择一张手牌", "建造", "点击收税技能", "点击消灭技能",
        "选择要消灭其建筑的玩家", "选择一座建筑", "点击消灭", "点击结束回合", "本回合结束", "游戏结算"
    };

    public override void Create(HostOptions options, HostSession session)
    {
        // A missing or unknown mode, including "single", runs the single-player game.
        switch (options.mode)
        {
            case "tutorial": Cita_Game.runMode = RunMode.Tutorial; break;
            case "watch": Cita_Game.runMode = RunMode.Watch; break;
            case "online": Cita_Game.runMode = RunMode.Online; break;
            default: Cita_Game.runMode = RunMode.Single; break;
        }
        // NetManager lives across scenes and is made before a game scene loads: make it outside this
        // load, so that its Awake has run when the room's data is set.
        UnityEngine.PlayerLoop.EndLoad();
        UserData user = NetManager.Instance().userData;
        UnityEngine.PlayerLoop.BeginLoad();
        // User 1001 is the local user; it is the seat-0 player online and the seatless watcher in
        // watch mode.
        user.userid = 1001;
        user.nickname = "玩家";
        user.curRoomData.roomid = 1;
        // A player count of zero or less falls back to four.
        user.curRoomData.maxNum = options.players > 0 ? options.players : 4;
        user.bIsPlaying = true;
        // Online and watching, the room's members as the game server lists them, seated in order, each
        // with a voice member id; a watcher (1001) has no seat, the players are the next users.
        if (options.mode == "online" || options.mode == "watch")
        {
            // Example: watch with four players lists users 1002 to 1005 on seats 0 to 3; online
            // lists 1001 to 1004.
            int first = options.mode == "watch" ? 1002 : 1001;
            for (int seat = 0; seat < user.curRoomData.maxNum; seat++)
            {
                int id = first + seat;
                // User 1001 keeps the base nickname, and the others add id - 1000 to it; the voice
                // member id equals the seat.
                user.roomMemberDataList.Add(new RoomMemberData { userid = id, nickName = id == 1001 ? "玩家" : "玩家" + (id - 1000), seatNum = seat, voiceMemberID = seat });
            }
        }

        Build.Obj("RobotGameJudge").AddComponent<Cita_RobotGameJudge>();

        GameObject audio = Build.Obj("AudioManager");
        // The audio manager gets two AudioSources before the manager is added.
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioSource>();
        // The four clips are kept in this order.
        audio.AddComponent<Cita_AudioManager>().audioClips = new[] {
            Build.Clip("music_dilog_button"), Build.Clip("music_button_common"),
            Build.Clip("music_countdown_time10"), Build.Clip("music_countdown_time5")
        };

        Cita_SpriteManager sprites = Build.Obj("SpriteManager").AddComponent<Cita_SpriteManager>();
        sprites.heroSprites = new Sprite[9];
        // Hero sprites are named hero_0 to hero_8, so a sprite's index matches its name.
        for (int i = 0; i < 9; i++) sprites.heroSprites[i] = Build.Sprite("hero_" + i);
        sprites.cardSprites = new Sprite[31];
        // Card sprites card_0 to card_30 follow the same index rule.
        for (int i = 0; i < 31; i++) sprites.cardSprites[i] = Build.Sprite("card_" + i);

        GameObject prefabs = Build.Obj("Prefabs", (Transform)null, false);
        GameObject handCardPrefab = Build.Obj("HandCard", prefabs);
        handCardPrefab.AddComponent<Image>();
        Build.Image(handCardPrefab, "Image");
        // The card face is the child Image, which is also what the hand command reads each card's
        // sprite from.
        handCardPrefab.AddComponent<Cita_HandCard>().transformCard = handCardPrefab.transform.Find("Image");
        GameObject robotPrefab = Build.Obj("Robot", prefabs);
        robotPrefab.AddComponent<Cita_Robot>();

        GameObject canvas = Build.Obj("Canvas");
        canvas.AddComponent<Canvas>();
        Cita_Game game = Build.Obj("Game", canvas).AddComponent<Cita_Game>();
        // The game creates its hand cards and robots from the prefabs held in resourceRoot.
        game.resourceRoot = new Cita_ResourceRoot { prefab_HandCard = handCardPrefab, prefab_Cita_Robot = robotPrefab };

        GameObject top = Build.Obj("PanelTop", canvas);
        game.panelTop = top.AddComponent<Cita_PanelTop>();
        // SetField assigns by name through reflection, which also reaches non-public fields.
        SetField(game.panelTop, "textTime", Build.Text(top, "TextTime", "0"));
        Build.Button(top, "BtnQuit", game.panelTop, "OnClickedQuit");

        GameObject voice = Build.Obj("PanelVoice", canvas);
        Cita_PanelVoice panelVoice = game.panelVoice = voice.AddComponent<Cita_PanelVoice>();
        SetField(panelVoice, "sprMicOn", Build.Sprite("mic_on"));
        SetField(panelVoice, "sprMicOff", Build.Sprite("mic_off"));
        SetField(panelVoice, "sprSpeakerOn", Build.Sprite("speaker_on"));
        SetField(panelVoice, "sprSpeakerOff", Build.Sprite("speaker_off"));
        Button mic = Build.Button(voice, "BtnMic", panelVoice, "OnClick_Mic");
        // The mic starts showing mic_off and the speaker speaker_on.
        mic.GetComponent<Image>().sprite = Build.Sprite("mic_off");
        // objectPaimai is the mic button's object.
        SetField(panelVoice, "objectPaimai", mic.gameObject);
        Button speaker = Build.Button(voice, "BtnSpeaker", panelVoice, "OnClick_Speak");
        speaker.GetComponent<Image>().sprite = Build.Sprite("speaker_on");
        SetField(panelVoice, "objectSpeaker", speaker.gameObject);

        // The command is looked up only when it runs, so it can be registered before HandCards
        // exists.
        session.commands["hand"] = rest => HandCommand(session, rest);
        GameObject hand = Build.Obj("HandCards", canvas);
        hand.AddComponent<HorizontalLayoutGroup>();
        Cita_UpdateSelfHandCard handCard = hand.AddComponent<Cita_UpdateSelfHandCard>();

        game.panelPlayerSlots = new Cita_PanelPlayer[7];
        for (int i = 0; i < 7; i++)
        {
            // All seven player slots start inactive.
            GameObject go = Build.Obj("PanelPlayer" + i, canvas, false);
            Cita_PanelPlayer panel = go.AddComponent<Cita_PanelPlayer>();
            go.AddComponent<Image>();
            go.AddComponent<Button>().onClick.AddPersistentListener(panel, "OnClickPanel");
            panel.textName = Build.Text(go, "Name");
            panel.textCoin = Build.Text(go, "Coin");
            panel.textScore = Build.Text(go, "Score");
            panel.textCardNum = Build.Text(go, "CardNum");
            panel.imageHero = Build.Image(go, "Hero");
            panel.objectSpeaking = Build.Obj("Speaking", go, false);
            panel.objectHight = Build.Obj("Hight", go, false);
            panel.transBuilds = Build.Obj("Builds", go).transform;
            // Only slot 0 gets skill buttons, two of them, which pass "0" and "1" to OnClickSkill.
            panel.skillButtons = new Button[i == 0 ? 2 : 0];
            GameObject skills = Build.Obj("Skills", go);
            for (int k = 0; k < panel.skillButtons.Length; k++)
            {
                panel.skillButtons[k] = Build.Button(skills, "Skill" + k, panel, "OnClickSkill", k.ToString());
                Build.Text(panel.skillButtons[k].gameObject, "Text");
            }
            // Only slot 0 is given the hand.
            if (i == 0) panel.handCard = handCard;
            game.panelPlayerSlots[i] = panel;
        }

        GameObject selected = Build.Obj("PanelSelectedHero", canvas, false);
        game.panelSelectedHero = selected.AddComponent<Cita_PanelSelectedHero>();
        GameObject heros = Build.Obj("Heros", Build.Obj("Content", selected));
        heros.AddComponent<GridLayoutGroup>();
        game.panelSelectedHero.objectHeros = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // Each hero button passes its index and holds an image, a hidden border and a hidden
            // confirm button; the buttons themselves start hidden.
            GameObject hero = Build.Button(heros, "Hero" + i, game.panelSelectedHero, "OnSelectedHero", i.ToString()).gameObject;
            Build.Image(hero, "Image");
            Build.Image(hero, "Border").gameObject.SetActive(false);
            Build.Button(hero, "Comfirm", game.panelSelectedHero, "OnConfirm").gameObject.SetActive(false);
            hero.SetActive(false);
            game.panelSelectedHero.objectHeros[i] = hero;
        }
        game.panelSelectedHero.textTitle = Build.Text(selected, "TextTitle");

        GameObject action = Build.Obj("PanelPlayerAction", canvas, false);
        Cita_PanelPlayerAction panelAction = game.panelPlayerAction = action.AddComponent<Cita_PanelPlayerAction>();
        panelAction.objectMain = Build.Obj("Main", action);
        panelAction.btnCoinOrCard = Build.Button(panelAction.objectMain, "BtnCoinOrCard", panelAction, "OnClickCoinOrCard");
        panelAction.btnBuildCard = Build.Button(panelAction.objectMain, "BtnBuildCard", panelAction, "OnClickBuildCard");
        panelAction.btnActionStop = Build.Button(panelAction.objectMain, "BtnActionStop", panelAction, "OnClickActionStop");
        panelAction.objectSelect = Build.Obj("Select", action, false);
        panelAction.textHint = Build.Text(panelAction.objectSelect, "TextHint");
        Build.Button(panelAction.objectSelect, "BtnConfirm", panelAction, "OnClickConfirm");
        Build.Button(panelAction.objectSelect, "BtnCancel", panelAction, "OnClickCancel");

        GameObject coinOrCard = Build.Obj("PanelSelectCoinOrCardAction", canvas, false);
        Cita_PanelSelectCoinOrCardAction panelCoin = game.panelSelectCoinOrCardAction = coinOrCard.AddComponent<Cita_PanelSelectCoinOrCardAction>();
        panelCoin.objectChoose = Build.Obj("Choose", coinOrCard);
        Build.Button(panelCoin.objectChoose, "BtnCoin", panelCoin, "OnClickCoin");
        Build.Button(panelCoin.objectChoose, "BtnCard", panelCoin, "OnClickCard");
        panelCoin.objectCards = Build.Obj("Cards", coinOrCard, false);
        panelCoin.imageCards = new Image[2];
        // The two card picks pass "0" and "1".
        for (int i = 0; i < 2; i++) panelCoin.imageCards[i] = Build.Button(panelCoin.objectCards, "Card" + i, panelCoin, "OnClickPickCard", i.ToString()).GetComponent<Image>();

        GameObject destroy = Build.Obj("PanelPreviewOrDestroyCard", canvas, false);
        Cita_PanelPreviewOrDestroyCard panelDestroy = game.panelPreviewOrDestroyCard = destroy.AddComponent<Cita_PanelPreviewOrDestroyCard>();
        GameObject destroyCards = Build.Obj("Cards", destroy);
        panelDestroy.imageCards = new Image[10];
        for (int i = 0; i < 10; i++)
        {
            // The ten cards pass indexes "0" to "9", and each carries a Border child.
            Button b = Build.Button(destroyCards, "Card" + i, panelDestroy, "OnClickCard", i.ToString());
            Build.Image(b.gameObject, "Border");
            panelDestroy.imageCards[i] = b.GetComponent<Image>();
        }
        panelDestroy.btnDestroy = Build.Button(destroy, "BtnDestroy", panelDestroy, "OnClickDestroy");
        Build.Button(destroy, "BtnClose", panelDestroy, "Dismiss");

        GameObject target = Build.Obj("PanelSelectTargetHero", canvas, false);
        Cita_PanelSelectTargetHero panelTarget = game.panelSelectTargetHero = target.AddComponent<Cita_PanelSelectTargetHero>();
        panelTarget.btnHeros = new Button[8];
        // Unlike the other panels, targets are numbered from 1: Target1 to Target8 pass "1" to
        // "8".
        for (int i = 0; i < 8; i++) panelTarget.btnHeros[i] = Build.Button(target, "Target" + (i + 1), panelTarget, "OnSelectHero", (i + 1).ToString());
        Build.Button(target, "BtnCancel", panelTarget, "OnClickCancel");

        GameObject hint = Build.Obj("UseCardSkillHint", canvas, false);
        game.useCardSkillHint = hint.AddComponent<Cita_UseCardSkillHint>();
        Build.Text(Build.Obj("Content", hint), "TextHint");
        Build.Button(hint, "BtnConfirm", game.useCardSkillHint, "ClickConfirm");
        // The cancel handler name ClickCancle is used as written.
        Build.Button(hint, "BtnCancel", game.useCardSkillHint, "ClickCancle");

        GameObject over = Build.Obj("PanelGameOver", canvas, false);
        Cita_PanelGameOver panelOver = game.panelGameOver = over.AddComponent<Cita_PanelGameOver>();
        panelOver.textRows = new Text[7];
        // Seven result rows.
        for (int i = 0; i < 7; i++) panelOver.textRows[i] = Build.Text(over, "Row" + i);

        GameObject notice = Build.Obj("PanelGameGuideNotice", canvas);
        Cita_PanelGameGuideNotice panelNotice = notice.AddComponent<Cita_PanelGameGuideNotice>();
        // The tutorial notice's content starts hidden behind its Start button.
        panelNotice.objectContent = Build.Obj("Content", notice, false);
        Build.Text(panelNotice.objectContent, "Text", "富饶之地新手教程");
        Build.Button(panelNotice.objectContent, "BtnStart", panelNotice, "OnClickStart");

        GameObject guideObj = Build.Obj("GameGuide", canvas);
        Cita_GameGuide guide = guideObj.AddComponent<Cita_GameGuide>();
        for (int i = 0; i < StepHints.Length; i++)
        {
            // Every step overlay starts hidden, named Step0 up to Step13.
            GameObject step = Build.Obj("Step" + i, guideObj, false);
            // Each overlay shows the step's hint as text.
            Build.Text(step, "Text", StepHints[i]);
            // 这一步没有要点的面板按钮: 点击蒙层结束
            if (i == 12) Build.Button(step, "BtnNext", guide, "OnStepFinish");
        }
    }

    /// <summary>
    /// "hand" lists the hand's cards (sprite, raise, scale); "hand N click|down|up" sends that
    /// pointer event to the N-th card, whose copies all share one name.
    /// </summary>
    private static void HandCommand(HostSession session, string rest)
    {
        // The hand is found through the session, so a missing HandCards object ends in an error
        // line.
        Transform hand = session.Find("HandCards").transform;
        string[] args = rest.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (args.Length == 0)
        {
            // Listing example: a card at y = 12.5 and scale 1.1 prints "card 0: card_3 y=12.5
            // scale=1.1"; the invariant culture keeps the decimal point.
            for (int i = 0; i < hand.childCount; i++)
            {
                RectTransform card = (RectTransform)hand.GetChild(i);
                session.Print(string.Format(System.Globalization.CultureInfo.InvariantCulture, "card {0}: {1} y={2} scale={3}",
                    i, card.Find("Image").GetComponent<Image>().sprite.name, card.anchoredPosition.y, card.localScale.x));
            }
            return;
        }
        // Cards are picked by child index because all copies share one name, which a path cannot
        // tell apart.
        Cita_HandCard handCard = hand.GetChild(int.Parse(args[0])).GetComponent<Cita_HandCard>();
        // The event goes straight to the card, without the shown and handler checks that the
        // session's pointer commands make.
        UnityEngine.EventSystems.PointerEventData e = new UnityEngine.EventSystems.PointerEventData(null);
        switch (args[1])
        {
            case "down": handCard.OnPointerDown(e); break;
            case "up": handCard.OnPointerUp(e); break;
            // Any action other than "down" or "up" counts as a click.
            default: handCard.OnPointerClick(e); break;
        }
    }

    private static void SetField(object target, string name, object value)
    {
        // Public and non-public instance fields are both searched, so panels can be wired without
        // changing their declarations.
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
