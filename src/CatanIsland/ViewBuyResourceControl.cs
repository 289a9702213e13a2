/*
 * Runs a bank-trade panel for the local player: buy one resource from the bank and pay with one of
 * their own. PrepareView draws the player's five resource counts on Btn_Copys and shows the port
 * icons for ports they reach. ResourceClick sets the type to buy, and ResourceCopyClick sets the
 * type to pay, with the amount coming from GameControl.JudgeBuyResourcePayNum. The sure button is
 * enabled when the second of the two choices is made. Btn_sure_Click sends both choices to the
 * callback, then closes and resets the panel. Resource types are 1-based (type t uses list index
 * t-1), and 0 means nothing is chosen yet.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CatanIsland;

namespace CatanIsland{
	public class ViewBuyResourceControl:MonoBehaviour{
		public List<GameObject> Btns;//银行的资源按钮集合
		public Image img_bank;//兑换目标图片
		public Text text_percent;//兑换比
		public Image img_own;//自己的资源图片
		public List<GameObject> Btn_Copys;//自己的资源按钮集合
		public Button Btn_Sure;//确定按钮
		public List<GameObject> chooseIcons;//玩家有的港口集合
		public GameControl gameControl;//gameControl

		public System.Action<int,List<int>> sureBtnClickCallback;//确定按钮的回调

		private int buyResourceType;//兑换资源类型
		private int payResourceType;//支付资源类型
		private int payNum;//支付资源数量

		//准备开始时自己所有资源的显示
		public void PrepareView(){
		    CatanPlayerControl player = gameControl.playerControls [gameControl.meSeat];
			for (int i = 0; i < chooseIcons.Count; i++) {
				// Icon i is shown only when reachPorts contains i+1, and the last icon in the list
				// is left untouched.
				if (i == chooseIcons.Count - 1) {
					continue;
				}
				GameObject icon = chooseIcons [i];
				icon.SetActive (player.reachPorts.Contains (i+1));
			}
			// Index 0 to 4 maps to wood, brick, sheep, rice and stone, which matches the 1-based
			// resource types used by the click handlers.
			for (int i = 0; i < Btn_Copys.Count; i++) {
				switch (i) {
				case 0:
					ChangeBtnNum (Btn_Copys [i], player.wood);
					break;
				case 1:
					ChangeBtnNum (Btn_Copys [i], player.brick);
					break;
				case 2:
					ChangeBtnNum (Btn_Copys [i], player.sheep);
					break;
				case 3:
					ChangeBtnNum (Btn_Copys [i], player.rice);
					break;
				case 4:
					ChangeBtnNum (Btn_Copys [i], player.stone);
					break;
				}
			}
		}
		//按钮显示
		private void ChangeBtnNum(GameObject btn,int num){
			// Child 1 holds the count as text, and the click handlers parse it back, so the text
			// is the count's real state; child 0 holds one digit image per digit.
			Text text = btn.transform.GetChild (1).GetComponent<Text> ();
			text.text = "" + num;
			Transform nums = btn.transform.GetChild (0);
			int count = nums.childCount;
			for (int i = 0; i < count; i++) {
				Destroy (nums.GetChild (i).gameObject);
			}
			int s = 0;
			int g = 0;
			// The count is split into tens and units: 12 gives s=1 and g=2, so two images; 7 gives
			// s=0, so only the units image is drawn.
			s = num / 10;
			g = num % 10;
			if(s>0){
				GameObject go = Instantiate (gameControl.Prefab_countNum);
				go.GetComponent<Image> ().sprite = gameControl.countNums [s];
				go.transform.SetParent (nums);
			}
			GameObject go1 = Instantiate (gameControl.Prefab_countNum);
			go1.GetComponent<Image> ().sprite = gameControl.countNums [g];
			go1.transform.SetParent (nums);
		}
		//兑换资源的选择
		public void ResourceClick(int resourceType){
			buyResourceType = resourceType;
			img_bank.sprite = Btns [resourceType - 1].GetComponent<Image> ().sprite;
			img_bank.gameObject.SetActive (true);
			if (payResourceType != 0) {
				Btn_Sure.interactable = true;
			}
		}
		//支付资源的选择
		public void ResourceCopyClick(int resourceType){
			// A result of -1 means this resource can't pay for a trade, and the click is ignored.
			int num = gameControl.JudgeBuyResourcePayNum (gameControl.meSeat, resourceType);//支付资源的数量
			if (num != -1) {//可以支付自己的资源
				// Adds the previous payment back to its button before a new pay type replaces it,
				// so switching types doesn't deduct twice.
				CancelChoose ();
				payResourceType = resourceType;
				payNum = num;
				text_percent.text = payNum + ":1";
				GameObject btn = Btn_Copys[payResourceType - 1] ;
				Text text = btn.transform.GetChild (1).GetComponent<Text> ();
				// Shows what would be left after paying, for example text "5" with payNum 4 draws
				// 1.
				ChangeBtnNum (btn, int.Parse (text.text) - payNum);
				img_own.sprite = Btn_Copys [resourceType - 1].GetComponent<Image> ().sprite;
				ChangeBtnNum (img_own.gameObject, payNum);
				img_own.gameObject.SetActive (true);
				if (buyResourceType != 0) {
					Btn_Sure.interactable = true;
				}
			}
		}
		//确定按钮点击
		public void Btn_sure_Click(){
			if (sureBtnClickCallback != null) {
				List<int> resources = new List<int> ();
				// The callback gets one entry per paid card, for example payNum 4 of type 3 gives
				// [3,3,3,3].
				for (int i = 0; i < payNum; i++) {
					resources.Add (payResourceType);
				}
				sureBtnClickCallback (buyResourceType,resources);
			}
			CloseView ();
		}
		//关闭界面
		public void CloseView(){
			gameObject.SetActive (false);
			ResetView ();
		}
		//取消选择
		private void CancelChoose(){
			if (payResourceType != 0) {//已选择支付类型，需要返回原来状态
				GameObject btn = Btn_Copys[payResourceType - 1] ;
				Text text = btn.transform.GetChild (1).GetComponent<Text> ();
				ChangeBtnNum (btn, int.Parse (text.text)+payNum);
			}
		}
		//重置界面
		private void ResetView(){
			// Btn_Copys counts are not restored here; PrepareView redraws them from the player's
			// fields.
			img_bank.gameObject.SetActive (false);
			img_own.gameObject.SetActive (false);
			buyResourceType = 0;
			payResourceType = 0;
			payNum = 0;
			Btn_Sure.interactable = false;
		}
	}
}
