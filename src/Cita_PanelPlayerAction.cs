/*
 * Runs the local player's turn bar in two modes: the main buttons (type 1), and a confirm/cancel
 * pair for choosing hand cards (type 2 exchanges them with the deck, type 3 discards one).
 * Switching into a choice mode should follow a call to SavaMainButtonStatus. Confirm or cancel
 * calls RestoreMainButtonStatus, which returns to type 1, puts back the saved interactable flags
 * and sets the hand back to build selection. Button handlers check moves locally and then send
 * through Cita_Game_SendMessage; in the tutorial they only advance the guide.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 自己回合的操作栏: 拿金币或卡牌, 建造选中的手牌, 结束回合; 选择手牌(换牌2, 弃牌3)时改为确认和取消.
/// </summary>
public class Cita_PanelPlayerAction : MonoBehaviour
{
    public GameObject objectMain;       // 主操作按钮
    public GameObject objectSelect;     // 选择手牌时的确认和取消
    public Button btnCoinOrCard;
    public Button btnBuildCard;
    public Button btnActionStop;
    public Text textHint;

    /// <summary>
    /// Which mode is showing; OnClickConfirm reads it to choose between exchange and discard.
    /// </summary>
    private int showType = 1;
    /// <summary>
    /// Saved interactable flags, in the order coin-or-card, build, end turn.
    /// </summary>
    private bool[] mainButtonStatus = new bool[3];

    /// <summary>
    /// 显示操作栏: 1 主操作; 2 选择与牌堆交换的手牌; 3 选择要丢弃的手牌
    /// </summary>
    public void Show(int type = 1)
    {
        showType = type;
        gameObject.SetActive(true);
        objectMain.SetActive(type == 1);
        objectSelect.SetActive(type != 1);
        // Any type other than 2, including 1, gets the discard hint text.
        textHint.text = (type == 2) ? "请选择要与牌堆交换的手牌" : "请选择要丢弃的1张手牌";
    }

    public void Dismiss()
    {
        gameObject.SetActive(false);
    }

    public void SetBtnCoinOrCardClickEnable(bool isEnable)
    {
        btnCoinOrCard.interactable = isEnable;
    }

    public void SetBtnBuildCardClickEnable(bool isEnable)
    {
        btnBuildCard.interactable = isEnable;
    }

    public void SetBtnActionStopClickEnable(bool isEnable)
    {
        btnActionStop.interactable = isEnable;
    }

    //保存主操作按钮的状态, 选择手牌结束后恢复
    public void SavaMainButtonStatus()
    {
        mainButtonStatus[0] = btnCoinOrCard.interactable;
        mainButtonStatus[1] = btnBuildCard.interactable;
        mainButtonStatus[2] = btnActionStop.interactable;
    }

    private void RestoreMainButtonStatus()
    {
        // Restores whatever was saved last, so without a prior save it brings back flags from an
        // earlier choice, or all false on first use.
        Show(1);
        btnCoinOrCard.interactable = mainButtonStatus[0];
        btnBuildCard.interactable = mainButtonStatus[1];
        btnActionStop.interactable = mainButtonStatus[2];
        GetMasterPanel().SetHandCardSelectedType(Cita_HandCardSelectedType.Type_Build);
    }

    private Cita_PanelPlayer GetMasterPanel()
    {
        return Cita_Game.Instance().GetPanelPlayerByUserid(Cita_Game.Instance().GetMasterUserid());
    }

    private Cita_PlayerData GetMasterData()
    {
        return Cita_Game.Instance().GetPlayerDataByUserid(Cita_Game.Instance().GetMasterUserid());
    }

    //拿金币或卡牌
    public void OnClickCoinOrCard()
    {
        if (Cita_Game.Instance().IsRunMode(RunMode.Tutorial))
        {
            Cita_GameGuide.Instance().OnStepFinish();
            return;
        }
        Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
        Cita_Game.Instance().panelSelectCoinOrCardAction.Show();
    }

    //建造选中的手牌: 不能建造相同的建筑, 金币要足够
    public void OnClickBuildCard()
    {
        if (Cita_Game.Instance().IsRunMode(RunMode.Tutorial))
        {
            Cita_GameGuide.Instance().OnStepFinish();
            return;
        }
        Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
        Cita_PlayerData playerData = GetMasterData();
        List<int> cardids = GetMasterPanel().handCard.GetSelectedIds();
        // Only the first selected card is built. The checks run in order: nothing selected, a
        // building of the same id already standing, then cost above coin. For example, a cost of 3
        // with 2 coins shows the not-enough-coins message and sends nothing.
        if (cardids.Count == 0)
        {
            CommonFunc.ShowMessage("请先选择要建造的手牌", 1.5f, null);
        }
        else if (playerData.buildCards.Contains(cardids[0]))
        {
            CommonFunc.ShowMessage("不能建造相同的建筑", 1.5f, null);
        }
        else if (Cita_Game.Instance().GetBuildCost(playerData, cardids[0]) > playerData.coin)
        {
            CommonFunc.ShowMessage("金币不足", 1.5f, null);
        }
        else
        {
            Cita_Game_SendMessage.Instance().SendPlayerActionBuildCard(cardids[0]);
        }
    }

    //结束回合
    public void OnClickActionStop()
    {
        if (Cita_Game.Instance().IsRunMode(RunMode.Tutorial))
        {
            Cita_GameGuide.Instance().OnStepFinish();
            return;
        }
        Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
        // Ending the turn sends the local player's hero id.
        Cita_Game_SendMessage.Instance().SendPlayerActionComplete(GetMasterData().heroid);
    }

    //确认选择的手牌: 与牌堆交换, 或丢弃1张(实验室)
    public void OnClickConfirm()
    {
        List<int> cardids = GetMasterPanel().handCard.GetSelectedIds();
        // Exchange (type 2) needs at least one card, while discard (type 3) needs exactly one;
        // selecting two cards in type 3 only repeats the hint.
        if (cardids.Count == 0 || (showType == 3 && cardids.Count != 1))
        {
            CommonFunc.ShowMessage(textHint.text, 1.5f, null);
            return;
        }
        Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
        Cita_SkillData skillData;
        if (showType == 2)
        {
            skillData = new Cita_SkillData((int)Cita_RoleSkill.EXCHANGE_CARD);
            skillData.cards = cardids;
        }
        else
        {
            // The discard is sent as the lab card's skill, with the card id used as the skill id.
            skillData = new Cita_SkillData((int)Cita_Card.EXPERIMENTLAB);
            skillData.abandonCards = cardids;
        }
        // The bar returns to main mode before the message is sent.
        RestoreMainButtonStatus();
        Cita_Game_SendMessage.Instance().SendPlayerActionUseSkill(skillData);
    }

    public void OnClickCancel()
    {
        Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
        RestoreMainButtonStatus();
    }
}
