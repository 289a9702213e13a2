/*
 * Draws one player's panel from the Cita_PlayerData found by its userid and routes clicks on it to
 * other panels or straight to the server. Init binds the userid and clears the highlight and
 * speaking marks. UpdatePlayerInfo and UpdateHeroRole redraw from the current data and must be
 * called again whenever that data changes. Only the local player's panel (IsMaster) shows the real
 * hero before it appears, the skill buttons, clickable observatory and lab buildings, and the
 * hand. SetHight stores which kind of target pick the panel is in, and OnClickPanel then completes
 * that pick.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 一个玩家的面板: 昵称, 出场后的英雄, 金币, 得分, 手牌数, 建筑, 发言标记; 自己的面板还有技能按钮和手牌.
/// </summary>
public class Cita_PanelPlayer : MonoBehaviour
{
    //技能按钮上显示的技能名, 下标为技能编号
    private static readonly string[] SKILL_NAMES = {
        "", "刺杀", "偷取", "换牌", "换手", "收税", "收税", "收税", "得金", "抽牌", "收税", "收税", "收税", "消灭"
    };

    public Text textName;
    public Text textCoin;
    public Text textScore;
    public Text textCardNum;
    public Image imageHero;
    public Transform transBuilds;               // 建筑列表
    public GameObject objectSpeaking;           // 正在发言
    public GameObject objectHight;              // 可点击选中该玩家时的高亮
    public Button[] skillButtons;               // 英雄技能按钮(只有自己的面板有)
    public Cita_UpdateSelfHandCard handCard;    // 手牌(只有自己的面板有)

    /// <summary>
    /// -1 until Init runs; every data lookup goes through this id.
    /// </summary>
    private int userid = -1;
    private bool isSkillClickEnable;
    private bool isSpeaking;
    /// <summary>
    /// Set only while highlighted; None makes OnClickPanel ignore clicks.
    /// </summary>
    private Cita_ClickPanelType clickPanelType = Cita_ClickPanelType.None;

    public void Init(int userid)
    {
        this.userid = userid;
        gameObject.SetActive(true);
        isSkillClickEnable = false;
        SetHight(false, Cita_ClickPanelType.None);
        UpdateSpeakStatus(false);
    }

    public int GetUserid()
    {
        return userid;
    }

    private bool IsMaster()
    {
        return userid == Cita_Game.Instance().GetMasterUserid();
    }

    //英雄: 出场后所有人可见, 自己选择的英雄自己可见, 否则显示背面
    public void UpdateHeroRole()
    {
        Cita_PlayerData playerData = Cita_Game.Instance().GetPlayerDataByUserid(userid);
        if (playerData == null)
        {
            return;
        }
        // heroid 0 means no hero has been chosen yet, so the image is hidden.
        imageHero.gameObject.SetActive(playerData.heroid > 0);
        if (playerData.heroid > 0)
        {
            bool isShow = playerData.isHeroAppear || IsMaster();
            // Sprite 0 is requested whenever the hero must stay hidden, for example another
            // player's hero before it appears.
            imageHero.sprite = Cita_SpriteManager.Instance().GetHeroSprite(isShow ? playerData.heroid : 0);
        }
    }

    public void UpdatePlayerInfo()
    {
        Cita_PlayerData playerData = Cita_Game.Instance().GetPlayerDataByUserid(userid);
        if (playerData == null)
        {
            return;
        }
        textName.text = playerData.nickName;
        textCoin.text = playerData.coin.ToString();
        textScore.text = playerData.score.ToString();
        textCardNum.text = playerData.cards.Count.ToString();

        // The old building icons are destroyed and rebuilt from buildCards on every refresh. Unity
        // destroys them at the end of the frame, so they still count as children during this call.
        for (int i = 0; i < transBuilds.childCount; i++)
        {
            Destroy(transBuilds.GetChild(i).gameObject);
        }
        foreach (int cardid in playerData.buildCards)
        {
            GameObject go = new GameObject("Build_" + cardid, typeof(RectTransform));
            go.transform.SetParent(transBuilds, false);
            go.AddComponent<Image>().sprite = Cita_SpriteManager.Instance().GetCardSprite(cardid);
            // 自己的天文台(22)和实验室(25)点击可发动卡牌技能
            if (IsMaster() && (cardid == 22 || cardid == 25))
            {
                // The lambda captures this per-card copy of the id.
                int id = cardid;
                go.AddComponent<Button>().onClick.AddListener(() => OnClickBuildCard(id));
            }
        }

        UpdateSkillButtons();
        if (handCard != null && IsMaster())
        {
            handCard.Refresh_HandCardView(playerData.cards);
        }
    }

    private void UpdateSkillButtons()
    {
        Cita_PlayerData playerData = Cita_Game.Instance().GetPlayerDataByUserid(userid);
        for (int i = 0; i < skillButtons.Length; i++)
        {
            // A button is shown only on the local player's panel and only for the skills the hero
            // has. For a hero with two skills, buttons 0 and 1 show and the rest are hidden.
            bool isShow = IsMaster() && playerData != null && i < playerData.skillKeys.Count;
            skillButtons[i].gameObject.SetActive(isShow);
            if (isShow)
            {
                string key = playerData.skillKeys[i];
                skillButtons[i].GetComponentInChildren<Text>().text = SKILL_NAMES[int.Parse(key)];
                // A button is clickable only while enabled by SetSkillClickEnable and while that
                // skill's flag in skill is still false, meaning unused.
                skillButtons[i].interactable = isSkillClickEnable && !playerData.skill[key];
            }
        }
    }

    //技能按钮是否可点击(已使用的技能不可点击)
    public void SetSkillClickEnable(bool isEnable)
    {
        isSkillClickEnable = isEnable;
        UpdateSkillButtons();
    }

    public void SetHandCardSelectedType(Cita_HandCardSelectedType selectedType)
    {
        if (handCard != null)
        {
            handCard.SetSelectedStatus(selectedType);
        }
    }

    public void SetHight(bool isHight, Cita_ClickPanelType clickPanelType)
    {
        // Turning the highlight off always resets the stored type to None, whatever type is
        // passed.
        this.clickPanelType = isHight ? clickPanelType : Cita_ClickPanelType.None;
        objectHight.SetActive(isHight);
    }

    public bool IsSpeaking()
    {
        return isSpeaking;
    }

    public void UpdateSpeakStatus(bool isSpeaking)
    {
        this.isSpeaking = isSpeaking;
        objectSpeaking.SetActive(isSpeaking);
    }

    /// <summary>
    /// 点击技能按钮: 无目标的技能直接发动; 刺杀/偷取先选英雄, 换手/消灭先选玩家, 换牌先选手牌
    /// </summary>
    public void OnClickSkill(int index)
    {
        // In the tutorial the click only advances the guide and nothing is sent; outside the
        // tutorial, online and single modes the click does nothing.
        if (Cita_Game.Instance().IsRunMode(RunMode.Tutorial))
        {
            Cita_GameGuide.Instance().OnStepFinish();
            return;
        }
        if (!Cita_Game.Instance().IsRunMode(RunMode.Online, RunMode.Single))
        {
            return;
        }
        Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");

        // index is the button position, which matches the order of skillKeys.
        int skillid = int.Parse(Cita_Game.Instance().GetPlayerDataByUserid(userid).skillKeys[index]);
        switch (skillid)
        {
            case (int)Cita_RoleSkill.KILL:
            case (int)Cita_RoleSkill.STEAL:
                Cita_Game.Instance().panelSelectTargetHero.Show(skillid);
                break;
            case (int)Cita_RoleSkill.EXCHANGE_CARD:
                // The main buttons' state is saved before the bar switches to hand selection (type
                // 2), so that OnClickConfirm or OnClickCancel can restore it.
                Cita_Game.Instance().panelPlayerAction.SavaMainButtonStatus();
                Cita_Game.Instance().panelPlayerAction.Show(2);
                SetHandCardSelectedType(Cita_HandCardSelectedType.Type_Reset);
                break;
            case (int)Cita_RoleSkill.EXCHANGE_PLAYER:
                Cita_Game.Instance().SetPanelPlayerHight(true, Cita_ClickPanelType.Type_ExchangeCard);
                break;
            case (int)Cita_RoleSkill.DESTROY_BUILDCARD:
                Cita_Game.Instance().SetPanelPlayerHight(true, Cita_ClickPanelType.Type_DestroyCard);
                break;
            default:
                // Skills that need no target are sent at once, carrying only their id.
                Cita_Game_SendMessage.Instance().SendPlayerActionUseSkill(new Cita_SkillData(skillid));
                break;
        }
    }

    /// <summary>
    /// 点击高亮的面板: 选中该玩家
    /// </summary>
    public void OnClickPanel()
    {
        if (clickPanelType == Cita_ClickPanelType.None)
        {
            return;
        }
        if (Cita_Game.Instance().IsRunMode(RunMode.Tutorial))
        {
            Cita_GameGuide.Instance().OnStepFinish();
            return;
        }
        // The type is copied first because clearing the highlight through SetHight resets
        // clickPanelType to None.
        Cita_ClickPanelType type = clickPanelType;
        Cita_Game.Instance().SetPanelPlayerHight(false, Cita_ClickPanelType.None);
        if (type == Cita_ClickPanelType.Type_DestroyCard)
        {
            // Destroy goes through the building picker for this player, while exchange is sent
            // immediately with this panel's user as the target.
            Cita_Game.Instance().panelPreviewOrDestroyCard.ShowDestroyCards(Cita_Game.Instance().GetPlayerDataByUserid(userid).buildCards, userid);
        }
        else
        {
            Cita_SkillData skillData = new Cita_SkillData((int)Cita_RoleSkill.EXCHANGE_PLAYER);
            skillData.targetUserid = userid;
            Cita_Game_SendMessage.Instance().SendPlayerActionUseSkill(skillData);
        }
    }

    //自己回合内点击未使用的天文台/实验室: 显示卡牌技能提示
    private void OnClickBuildCard(int cardid)
    {
        Cita_PlayerData playerData = Cita_Game.Instance().GetPlayerDataByUserid(userid);
        // Card 22 maps to the OBSERVATORY key, and any other card, here 25, maps to EXPERIMENTLAB.
        string key = (cardid == 22 ? (int)Cita_Card.OBSERVATORY : (int)Cita_Card.EXPERIMENTLAB).ToString();
        bool isUsed;
        // The hint appears only when this panel's player is the current turn's player, and only
        // when the card skill is listed in cardSkill and is still unused.
        if (Cita_Game.Instance().GetCurrentUserid() == userid && playerData.cardSkill.TryGetValue(key, out isUsed) && !isUsed)
        {
            Cita_Game.Instance().useCardSkillHint.Show(cardid);
        }
    }
}
