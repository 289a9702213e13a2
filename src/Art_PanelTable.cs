/*
 * Places the one or two card images of the current auction round and remembers their card IDs, so
 * that a card ID can later be mapped back to its slot and image.
 */
using UnityEngine;
using UnityEngine.UI;

/**
 * 地产大亨_桌面: 本轮拍卖的卡牌, 一张或联合拍卖的两张
 * */
public class Art_PanelTable : MonoBehaviour
{
    public Image[] cardImages;      // 桌面卡牌位置
    public float cardSpace = 160;   // 两张卡牌中心的间距

    private int[] tableCardIDs = new int[0];

    /// <summary>
    /// 按出牌顺序排开桌面卡牌: 一张居中, 两张左右分开
    /// </summary>
    public void AdjustCardImagePos(int[] cardIDs)
    {
        tableCardIDs = cardIDs;
        for (int i = 0; i < cardIDs.Length; i++)
        {
            RectTransform rect = cardImages[i].rectTransform;
            // Centers the row on x = 0 and keeps y. For two cards, (0 - 0.5) * 160 = -80 and (1 -
            // 0.5) * 160 = 80; a single card sits at 0. cardImages needs at least cardIDs.Length
            // entries.
            rect.anchoredPosition = new Vector2((i - (cardIDs.Length - 1) / 2f) * cardSpace, rect.anchoredPosition.y);
        }
    }

    /// <summary>
    /// 卡牌在桌面上的位置序号 (共 cardCount 张时), 不在桌面时 -1
    /// </summary>
    public int GetCardPosIndexByCardID(int cardID, int cardCount)
    {
        // Stops at cardCount or at the stored array's length, whichever is smaller.
        for (int i = 0; i < cardCount && i < tableCardIDs.Length; i++)
        {
            if (tableCardIDs[i] == cardID)
            {
                return i;
            }
        }
        return -1;
    }

    public Image GetCardImage(int posIndex)
    {
        return cardImages[posIndex];
    }
}
