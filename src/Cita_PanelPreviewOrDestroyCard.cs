/*
 * Lists one player's buildings for the destroy skill. ShowDestroyCards copies the ids and resets
 * the selection. OnClickCard marks one card with its Border and reveals the destroy button, and
 * OnClickDestroy checks coins and sends the destroy skill with the target user and card. The
 * destroy button stays hidden until a card is chosen, so OnClickDestroy runs only after
 * selectedIndex is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示一名玩家的建筑: 点击一座预览(选中), 再点消灭发动消灭技能
/// </summary>
public class Cita_PanelPreviewOrDestroyCard : MonoBehaviour
{
    public Image[] imageCards;          // 每张建筑下有选中框 Border
    public Button btnDestroy;

    private List<int> cards = new List<int>();
    private int userid = -1;
    private int selectedIndex = -1;

    public void ShowDestroyCards(List<int> cards, int userid)
    {
        // The list is copied, so later changes to the player's buildCards do not shift the indexes
        // used here.
        this.cards = new List<int>(cards);
        this.userid = userid;
        selectedIndex = -1;
        gameObject.SetActive(true);
        for (int i = 0; i < imageCards.Length; i++)
        {
            imageCards[i].gameObject.SetActive(i < this.cards.Count);
            // Each card image needs a child named Border, or this lookup fails.
            imageCards[i].transform.Find("Border").gameObject.SetActive(false);
            if (i < this.cards.Count)
            {
                imageCards[i].sprite = Cita_SpriteManager.Instance().GetCardSprite(this.cards[i]);
            }
        }
        btnDestroy.gameObject.SetActive(false);
    }

    public void Dismiss()
    {
        gameObject.SetActive(false);
    }

    public void OnClickCard(int index)
    {
        // Indexes past the shown cards are ignored.
        if (index >= cards.Count)
        {
            return;
        }
        Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
        selectedIndex = index;
        for (int i = 0; i < imageCards.Length; i++)
        {
            imageCards[i].transform.Find("Border").gameObject.SetActive(i == index);
        }
        btnDestroy.gameObject.SetActive(true);
        if (Cita_Game.Instance().IsRunMode(RunMode.Tutorial))
        {
            // In the tutorial the selection still happens before the guide advances.
            Cita_GameGuide.Instance().OnStepFinish();
        }
    }

    //消灭选中的建筑: 花费为建筑花费减1
    public void OnClickDestroy()
    {
        if (Cita_Game.Instance().IsRunMode(RunMode.Tutorial))
        {
            Dismiss();
            Cita_GameGuide.Instance().OnStepFinish();
            return;
        }
        Cita_PlayerData playerData = Cita_Game.Instance().GetPlayerDataByUserid(Cita_Game.Instance().GetMasterUserid());
        int cardid = cards[selectedIndex];
        // The price is the card's cost minus one: a cost-4 building needs 3 coins, and a cost-1
        // building needs none.
        if (Cita_CardHelper.Instance().GetCardDataByID(cardid).cost - 1 > playerData.coin)
        {
            CommonFunc.ShowMessage("金币不足", 1.5f, null);
            return;
        }
        Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
        Dismiss();
        Cita_SkillData skillData = new Cita_SkillData((int)Cita_RoleSkill.DESTROY_BUILDCARD);
        skillData.targetUserid = userid;
        skillData.destroyCardid = cardid;
        Cita_Game_SendMessage.Instance().SendPlayerActionUseSkill(skillData);
    }
}
