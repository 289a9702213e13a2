/*
 * Animates one or more cards flying from a player's info panel to their slots on the table, then
 * reports back through a callback. The constructor stores the host MonoBehaviour, the two panels,
 * the card IDs and the callback. Play starts CardFlyStart, which orders the cards, asks the table
 * panel for each slot, and spawns and tweens one flying copy per card. After the tweens it calls
 * OnAnimFinish, which destroys the copies and fires eventOnAnimFinish.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Art_AnimPlayCard
{
    public EventOnAnimFinish eventOnAnimFinish;

    private MonoBehaviour monoBehaviour;
    private Art_PanelTable panelTable;
    private Art_PanelPlayerInfo panelPlayer;
    
    private int[] cardIDs;

    private List<GameObject> flyCardObjects = new List<GameObject>();
    public Art_AnimPlayCard(MonoBehaviour monoBehaviour,int[] cardIDs,Art_PanelTable panelTable,Art_PanelPlayerInfo panelPlayer, EventOnAnimFinish eventOnAnimFinish)
    {
        this.monoBehaviour = monoBehaviour;
        this.panelTable = panelTable;
        this.panelPlayer = panelPlayer;
        this.eventOnAnimFinish = eventOnAnimFinish;
        this.cardIDs = cardIDs;
    }


    public void Play()
    {
        monoBehaviour.StartCoroutine(CardFlyStart());
    }

    /// <summary>
    /// 卡片从上家拥有者飞到场上
    /// </summary>
    /// <returns></returns>
    private System.Collections.IEnumerator CardFlyStart()
    {
        // A null card array becomes empty, so no card flies, but the callback still fires and
        // passes the null array.
        int[] orderCardIDs = new int[0];
        if (cardIDs != null)
        {
            orderCardIDs = (int[])cardIDs.Clone();
        }
        // For a pair where exactly one card has the union bid type, the swaps put that card second
        // when the player panel is on the left and first otherwise. The check reads the unswapped
        // cardIDs[0].
        if (orderCardIDs != null && orderCardIDs.Length == 2)
        {
            Art_Card_Data card = Art_CardHelper.Instance().GetCardDataByID(cardIDs[0]);
            if (panelPlayer.IsLocateLeft() && card.bidType == Art_BidType.BID_TYPE_PRICE_UNION)
            {
                //左边的人打地产
                orderCardIDs[0] = cardIDs[1];
                orderCardIDs[1] = cardIDs[0];
            }
            else
            if (panelPlayer.IsLocateLeft() == false && card.bidType != Art_BidType.BID_TYPE_PRICE_UNION)
            {
                orderCardIDs[0] = cardIDs[1];
                orderCardIDs[1] = cardIDs[0];
            }
        }
        flyCardObjects.Clear();

        //计算卡片出现的位置
        Vector3 startPosition = panelPlayer.gameObject.transform.Find("Info").transform.position;

        //卡片的最终位置
        panelTable.AdjustCardImagePos(orderCardIDs);

        for (int i = 0; i < orderCardIDs.Length; i++)
        {
            int posIndex = panelTable.GetCardPosIndexByCardID(orderCardIDs[i], orderCardIDs.Length);
            //计算结算位置卡片的宽和高
            Image imageEndCard = panelTable.GetCardImage(posIndex);

            float imageEndCardWith = imageEndCard.rectTransform.rect.width;
            float imageEndCardHeight = imageEndCard.rectTransform.rect.height;

            GameObject flyCardObject = GameObject.Instantiate(Art_Game.Instance().resourceRoot.prefab_HandCard);
            flyCardObject.transform.SetParent(GameObject.Find("Canvas").transform);
            flyCardObject.transform.position = startPosition;
            Image flyCardImage = flyCardObject.transform.Find("Card").GetComponent<Image>();
            flyCardImage.sprite = Art_SpriteManager.Instance().GetCardSprite(orderCardIDs[i]);
            //根据结束位置卡片的宽和高调整起身位置的宽和高
            Image imageOriginCard = flyCardObject.transform.Find("Card").GetComponent<Image>();

            float imageOriginCardWith = imageOriginCard.rectTransform.rect.width;
            float imageOriginCardHeight = imageOriginCard.rectTransform.rect.height;

            // The 0.4 factor cancels the 2.5 end scale applied by DOScale below (0.4 × 2.5 = 1),
            // so the image's rect size times its final scale matches the slot's rect. For example,
            // a 200×280 card flying to a 100×140 slot starts at scale 0.2.
            imageOriginCard.transform.localScale = new Vector3(imageEndCardWith / imageOriginCardWith * 0.4f, imageEndCardHeight / imageOriginCardHeight * 0.4f, 1);
            flyCardObject.transform.DOJump(imageEndCard.transform.position, 80, 1, 1).SetEase(Ease.OutCubic);
            flyCardObject.transform.DOScale(2.5f, 1);
            flyCardObjects.Add(flyCardObject);

            // Cards leave 0.1 seconds apart. The 1.2-second wait after the loop covers the
            // 1-second tweens of the last card.
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(1.2f);
        OnAnimFinish();
    }

    /// <summary>
    /// 卡片飞行完成后，销毁飞行实体
    /// </summary>
    private void OnAnimFinish()
    {
        foreach(GameObject flyObj in flyCardObjects)
        {
            GameObject.Destroy(flyObj);
        }
        flyCardObjects.Clear();

        // The callback receives the player's ID and the original cardIDs, not the reordered copy.
        if (eventOnAnimFinish != null)
        {
            eventOnAnimFinish(panelPlayer.GetPlayerID(), cardIDs);
        }
    }

    public delegate void EventOnAnimFinish(int playerId, int[] cardNo);
}
