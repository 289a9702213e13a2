/*
 * Handles the choice between coins and a card. Show offers both; OnClickCoin sends the coin pick
 * and OnClickCard asks to draw. ShowPickCards later switches the same panel to the drawn cards,
 * and OnClickPickCard sends the one chosen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 拿2枚金币, 或抽卡后从两张中选一张
/// </summary>
public class Cita_PanelSelectCoinOrCardAction : MonoBehaviour
{
    public GameObject objectChoose;     // 金币或卡牌
    public GameObject objectCards;      // 抽到的两张卡牌
    public Image[] imageCards;

    private List<int> pickCards = new List<int>();

    public void Show()
    {
        gameObject.SetActive(true);
        objectChoose.SetActive(true);
        objectCards.SetActive(false);
    }

    public void ShowPickCards(List<int> cards)
    {
        // The caller's list itself is kept, not a copy, and OnClickPickCard indexes into it.
        pickCards = cards;
        gameObject.SetActive(true);
        objectChoose.SetActive(false);
        objectCards.SetActive(true);
        for (int i = 0; i < imageCards.Length; i++)
        {
            imageCards[i].gameObject.SetActive(i < cards.Count);
            if (i < cards.Count)
            {
                imageCards[i].sprite = Cita_SpriteManager.Instance().GetCardSprite(cards[i]);
            }
        }
    }

    public void Dismiss()
    {
        gameObject.SetActive(false);
    }

    public void OnClickCoin()
    {
        if (Cita_Game.Instance().IsRunMode(RunMode.Tutorial))
        {
            Cita_GameGuide.Instance().OnStepFinish();
            return;
        }
        Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
        Dismiss();
        Cita_Game_SendMessage.Instance().SendPlayerActionPickCoin();
    }

    public void OnClickCard()
    {
        // There is no tutorial branch here: outside online and single modes, the tutorial
        // included, the click does nothing.
        if (!Cita_Game.Instance().IsRunMode(RunMode.Online, RunMode.Single))
        {
            return;
        }
        Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
        // The panel stays open; the drawn cards appear only when ShowPickCards is called.
        Cita_Game_SendMessage.Instance().SendPlayerActionPickCardAskfor();
    }

    //选中抽到的第index张
    public void OnClickPickCard(int index)
    {
        // Clicks on a slot beyond the drawn cards are ignored.
        if (index >= pickCards.Count)
        {
            return;
        }
        Cita_AudioManager.Instance.PlaySoundGameCommon("music_dilog_button");
        Dismiss();
        Cita_Game_SendMessage.Instance().SendPlayerActionPickCardComplete(pickCards[index]);
    }
}
