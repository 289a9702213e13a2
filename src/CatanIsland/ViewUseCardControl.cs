/*
 * Shows the local player's cards in a scrolling row and reports which one is chosen. PrepareView
 * creates one card object per player card, puts the first four in showCardViews slots 3 to 6, and
 * queues the rest in rightCards. Each arrow click shifts every shown card one slot with a
 * 0.2-second move-and-scale tween. The card pushed off one end goes into that side's hidden list,
 * and the nearest hidden card from the other side fills the opposite outer slot. cardIndex follows
 * the card in the centre slot; sure is enabled only on the local player's turn when that card's
 * canUse is true, and the callback receives cardIndex.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
namespace CatanIsland{
	/// <summary>
	/// Card carousel: slot index 3 is the centre card the selection points at; cards past the outer
	/// slots wait hidden in leftCards and rightCards, nearest first.
	/// </summary>
	public class ViewUseCardControl:MonoBehaviour{
		public Button Btn_Sure;//确定按钮
		public Button Btn_Left;//左箭头
		public Button Btn_Right;//右箭头
		public List<Transform> showCardViews;//显示卡片的层集合
		public List<Vector3> showCardScales;//显示卡片的大小集合
		public GameControl gameControl;//gameControl
		public System.Action<int> sureBtnClickCallback;//确定按钮回调

		private int cardIndex;//选择的卡片序号
		private List<GameObject> leftCards;//左边出界的卡片
		private List<GameObject> rightCards;//右边出界的卡片
			//准备开启，显示卡牌
		public void PrepareView(){
			leftCards = new List<GameObject> ();
			rightCards = new List<GameObject> ();
			CatanPlayerControl player = gameControl.playerControls [gameControl.meSeat];
			for (int i = 0; i < player.cards.Count; i++) {
				CardBean cardBean = player.cards [i];
				GameObject go = Instantiate(gameControl.Prefab_UseCard);
				// cardType is 1-based, so type t uses sprite CardImgs[t-1].
				go.GetComponent<Image> ().sprite = gameControl.CardImgs [cardBean.cardType - 1];
					CardControl cc=go.GetComponent<CardControl>();
					cc.cardBean=cardBean;
					// The first card goes into the centre slot 3 and up to four fill slots 3 to 6; the
					// rest are queued on the right.
					if (i < 4) {
						go.transform.SetParent (showCardViews [i + 3],false);
						go.transform.localScale = showCardScales [i + 3];
					} else {
						rightCards.Add (go);
					}
			}
			// An empty slot 4 means at most one card, so there is nothing to the right to scroll
			// to.
			if (showCardViews [4].childCount == 0) {
				Btn_Right.interactable = false;
			}
			cardIndex = 0;
			// The Count check keeps cards[0] from being read when the player has no cards.
			if(gameControl.turnSeat==gameControl.meSeat&&player.cards.Count>0&&player.cards[cardIndex].canUse){
				Btn_Sure.interactable = true;
			}
		}
		//左箭头点击
		public void Btn_Left_Click(){
			// Runs right to left so each slot has already passed on its card before the card on
			// its left moves in; GetChild(0) then finds the right card.
			for (int i = showCardViews.Count-1; i >=0 ; i--) {
				Transform showCardView = showCardViews [i];
				if (i == showCardViews.Count - 1) {
					//最右边的
					if (showCardView.childCount > 0) {
						Transform card = showCardView.GetChild (0);
						card.SetParent (transform,true);
						card.gameObject.SetActive (false);
						// Inserting at index 0 keeps the nearest hidden card first.
						rightCards.Insert (0, card.gameObject);
					}
				} else {
					if (showCardView.childCount > 0) {
						Transform lastShowCardView = showCardViews [i + 1];
						Transform card = showCardView.GetChild (0);
						card.SetParent (lastShowCardView, true);
						Sequence s = DOTween.Sequence ();
						s.Join(card.DOMove (lastShowCardView.position, 0.2f))
						.Join(card.DOScale (showCardScales [i + 1], 0.2f));
					}
					if (i == 0) {
						//最左边的
						if (leftCards.Count > 0) {
							GameObject card = leftCards [0];
							card.SetActive (true);
							leftCards.RemoveAt (0);
							card.transform.SetParent (showCardView,false);
							card.transform.localPosition = Vector3.zero;
							card.transform.localScale = showCardScales [i];
						}
					}
				}
			}
			Btn_Right.interactable = true;
			// If slot 2 is empty after the shift, the centre card is the first card and the left
			// arrow is disabled.
			if (showCardViews [2].childCount == 0) {
				Btn_Left.interactable = false;
			}
			// Moving cards right brings the previous card to the centre, for example from index 2
			// to index 1.
			cardIndex--;
			CatanPlayerControl player = gameControl.playerControls [gameControl.meSeat];
			if (gameControl.turnSeat == gameControl.meSeat&&player.cards[cardIndex].canUse) {
				Btn_Sure.interactable = true;
			}else{
				Btn_Sure.interactable = false;
			}
		}
		//右箭头点击
		public void Btn_Right_Click(){
			// Mirrors the left shift, running left to right for the same reason.
			for (int i = 0; i < showCardViews.Count; i++) {
				Transform showCardView = showCardViews [i];
				if (i == 0) {
					//最左边的
					if (showCardView.childCount > 0) {
						Transform card = showCardView.GetChild (0);
						card.SetParent (transform,true);
						card.gameObject.SetActive (false);
						leftCards.Insert (0, card.gameObject);
					}
				} else {
					if (showCardView.childCount > 0) {
						Transform lastShowCardView = showCardViews [i - 1];
						Transform card = showCardView.GetChild (0);
						card.SetParent (lastShowCardView,true);
						Sequence s = DOTween.Sequence ();
						s.Join(card.DOMove (lastShowCardView.position, 0.2f))
							.Join(card.DOScale (showCardScales [i - 1], 0.2f));
					}
					if (i == showCardViews.Count - 1) {
						//最右边的
						if (rightCards.Count > 0) {
							GameObject card = rightCards [0];
							card.SetActive (true);
							rightCards.RemoveAt (0);
							card.transform.SetParent (showCardView,false);
							card.transform.localPosition = Vector3.zero;
							card.transform.localScale = showCardScales [i];
						}
					}
				}
			}
			Btn_Left.interactable = true;
			// If slot 4 is empty after the shift, the centre card is the last card.
			if (showCardViews [4].childCount == 0) {
				Btn_Right.interactable = false;
			}
			cardIndex++;
			CatanPlayerControl player = gameControl.playerControls [gameControl.meSeat];
			if (gameControl.turnSeat == gameControl.meSeat&&player.cards[cardIndex].canUse) {
				Btn_Sure.interactable = true;
			}else{
				Btn_Sure.interactable = false;
			}
		}
		//确定按钮点击
		public void Btn_sure_Click(){
			if (sureBtnClickCallback != null) {
				sureBtnClickCallback (cardIndex);
			}
			CloseView ();
		}
		//关闭界面
		public void CloseView(){
			gameObject.SetActive (false);
			ResetView ();
		}
		//重置界面
		public void ResetView(){
			foreach (Transform showCardView in showCardViews) {
				if (showCardView.childCount > 0) {
					Destroy(showCardView.GetChild (0).gameObject);
				}
			}
			if (leftCards != null) {
				foreach (GameObject card in leftCards) {
					Destroy (card);
				}
			}
			if (rightCards != null) {
				foreach (GameObject card in rightCards) {
					Destroy (card);
				}
			}
			leftCards = new List<GameObject> ();
			rightCards = new List<GameObject> ();
			cardIndex = 0;
			// Right starts enabled here, and PrepareView disables it when there are fewer than two
			// cards.
			Btn_Right.interactable = true;
			Btn_Left.interactable = false;
			Btn_Sure.interactable = false;

		}
	}
}
