/*
 * Drives a resource-picking panel with three modes set by chooseType: 1 discard, 2 monopoly, 3
 * harvest. Btns are the source buttons and Btn_Copys the chosen pile. Each button's count lives in
 * its child-1 Text, and ComputeChoosed rebuilds chooseResources by parsing those texts, so the
 * texts are the real state. In discard mode a pick moves one unit from Btns to Btn_Copys and is
 * bounded by the player's counts; in the other modes a pick only adds to Btn_Copys. Sure is
 * enabled once the chosen total reaches chooseMax, and Btn_sure_Click sends chooseType and the
 * list to the callback before resetting and hiding.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

namespace CatanIsland{
	public class ViewChooseResourcesControl:MonoBehaviour{
		public List<GameObject> Btns;//资源按钮集合
		public List<GameObject> Btn_Copys;//选中的资源按钮集合
		public Transform titleView;//标题界面
		public Text text_info;//选择提示
		public Button Btn_Sure;
		public Button Btn_Cancel;
		public int chooseType;//选择类型  1，弃牌，2垄断，3丰收
		public int chooseMax;//选择数量限制
		public GameControl gameControl;//gameControl

		public System.Action<int,List<int>> sureBtnClickCallback;//确定按钮的回调

		private List<int> chooseResources;//选择的资源类型集合
		//准备打开界面
		public void PrepareView(){

			for (int count = titleView.transform.childCount, j = 0; j < count; j++) {
				// Only the title child at index chooseType-1 stays visible.
				titleView.transform.GetChild (j).gameObject.SetActive (j == chooseType-1);

			}
			switch (chooseType) {
			case 1:
			{
				text_info.text = "请弃掉" + chooseMax + "张资源";
				// Discard mode starts each source button at the player's own holding, so a player
				// can't discard more of a resource than they have.
				CatanPlayerControl player = gameControl.playerControls [gameControl.meSeat];
				for (int i = 0; i < Btns.Count; i++) {
					switch (i) {
					case 0:
						ChangeBtnNum (Btns [i], player.wood);
						break;
					case 1:
						ChangeBtnNum (Btns [i], player.brick);
						break;
					case 2:
						ChangeBtnNum (Btns [i], player.sheep);
						break;
					case 3:
						ChangeBtnNum (Btns [i], player.rice);
						break;
					case 4:
						ChangeBtnNum (Btns [i], player.stone);
						break;
					}
				}
			}
				break;
			case 2:
			{	text_info.text = "垄断";
				// In monopoly mode the source buttons show 0, because picks never draw from them.
				for (int i = 0; i < Btns.Count; i++) {
					ChangeBtnNum(Btns[i],0);
				}
			}
				break;
			case 3:
			{	text_info.text = "丰收";
				for (int i = 0; i < Btns.Count; i++) {
					ChangeBtnNum(Btns[i],0);
				}
			}
				break;
			}
		}
		//按钮显示
		private void ChangeBtnNum(GameObject btn,int num){
			Text text = btn.transform.GetChild (1).GetComponent<Text> ();
			text.text = "" + num;
			Transform nums = btn.transform.GetChild (0);
			int count = nums.childCount;
			for (int i = 0; i < count; i++) {
				Destroy (nums.GetChild (i).gameObject);
			}
			// A zero count clears the digit images and draws none, though the text still reads "0"
			// so later parsing still works.
			if (num == 0) {
				return;
			}
			int s = 0;
			int g = 0;
			// The count is split into tens and units: 15 gives s=1 and g=5, so two digit images.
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

		//选择资源
		public void ResourceClick(int resourceType){
			switch (chooseType) {
			case 1:
				{
					// Once chooseMax resources are chosen, further picks are ignored until one is
					// removed.
					if (ComputeChoosed () == chooseMax) {
						return;
					}
					GameObject btn = Btns [resourceType - 1];
					Text text = btn.transform.GetChild (1).GetComponent<Text> ();
					int num = int.Parse (text.text);
					num--;
					// A source count of 0 would become -1 here, so the pick stops before anything
					// changes.
					if (num < 0) {
						return;
					}
					ChangeBtnNum (btn, num);
					GameObject btn_copy = Btn_Copys [resourceType - 1];
					text = btn_copy.transform.GetChild (1).GetComponent<Text> ();
					int num_copy = int.Parse (text.text);
					num_copy++;
					ChangeBtnNum (btn_copy, num_copy);
					// On the first pick of a type, its chosen button appears and slides up 100
					// units over 0.2 seconds; removing the last one slides it back down.
					if (!btn_copy.activeSelf) {
						btn_copy.gameObject.SetActive (true);
						Vector3 endPosition = btn_copy.transform.position;
						endPosition.y += 100;
						btn_copy.transform.DOMove (endPosition, 0.2f);
					}
					// This call also refreshes chooseResources, which Btn_sure_Click later sends.
					if (ComputeChoosed() == chooseMax) {
						Btn_Sure.interactable = true;
					}
				}
				break;
			case 2:
			{	
				if (ComputeChoosed () == chooseMax) {
					return;
				}
				GameObject btn_copy = Btn_Copys [resourceType - 1];
				Text text = btn_copy.transform.GetChild (1).GetComponent<Text> ();
				int num_copy = int.Parse (text.text);
				num_copy++;
				// Monopoly updates only the text of the chosen button, so its digit images are not
				// redrawn.
				text.text = "" + num_copy;
				if (!btn_copy.activeSelf) {
					btn_copy.gameObject.SetActive (true);
					Vector3 endPosition = btn_copy.transform.position;
					endPosition.y += 100;
					btn_copy.transform.DOMove (endPosition, 0.2f);
				}
				if (ComputeChoosed() == chooseMax) {
					Btn_Sure.interactable = true;
				}
			}
				break;
			case 3:{
					if (ComputeChoosed () == chooseMax) {
						return;
					}
					GameObject btn_copy = Btn_Copys [resourceType - 1];
					Text text = btn_copy.transform.GetChild (1).GetComponent<Text> ();
					int num_copy = int.Parse (text.text);
					num_copy++;
					ChangeBtnNum (btn_copy, num_copy);
					if (!btn_copy.activeSelf) {
						btn_copy.gameObject.SetActive (true);
						Vector3 endPosition = btn_copy.transform.position;
						endPosition.y += 100;
						btn_copy.transform.DOMove (endPosition, 0.2f);
					}
					if (ComputeChoosed() == chooseMax) {
						Btn_Sure.interactable = true;
					}
				}
				break;
			}
		}
		//取消选择
		public void ResourceCopyClick(int resourceType){
			switch (chooseType) {
			case 1:
				{
					GameObject btn_copy = Btn_Copys [resourceType - 1];
					Text text = btn_copy.transform.GetChild (1).GetComponent<Text> ();
					int num_copy = int.Parse (text.text);
					num_copy--;
					if (num_copy < 0) {
						return;
					}
					ChangeBtnNum (btn_copy, num_copy);
					GameObject btn = Btns [resourceType - 1];
					text = btn.transform.GetChild (1).GetComponent<Text> ();
					int num = int.Parse (text.text);
					num++;
					ChangeBtnNum (btn, num);
					if (num_copy == 0) {
						Vector3 endPosition = btn_copy.transform.position;
						endPosition.y -= 100;
						// Hiding waits for the 0.2-second slide to finish.
						btn_copy.transform.DOMove (endPosition, 0.2f).OnComplete(()=>{
							btn_copy.gameObject.SetActive (false);
						});
					}
					// Dropping below chooseMax disables sure again, for example going from 4 of 4
					// chosen to 3.
					if (ComputeChoosed() < chooseMax) {
						Btn_Sure.interactable = false;
					}					
				}
				break;
			case 2:
				{
					GameObject btn_copy = Btn_Copys [resourceType - 1];
					Text text = btn_copy.transform.GetChild (1).GetComponent<Text> ();
					int num_copy = int.Parse (text.text);
					num_copy--;
					if (num_copy < 0) {
						return;
					}
					// As with monopoly picks, only the text changes here.
					text.text = "" + num_copy;
					if (num_copy == 0) {
						Vector3 endPosition = btn_copy.transform.position;
						endPosition.y -= 100;
						btn_copy.transform.DOMove (endPosition, 0.2f).OnComplete (() => {
							btn_copy.gameObject.SetActive (false);
						});
					}
					if (ComputeChoosed() < chooseMax) {
						Btn_Sure.interactable = false;
					}
				}
				break;
			case 3:
				{	
					GameObject btn_copy = Btn_Copys [resourceType - 1];
					Text text = btn_copy.transform.GetChild (1).GetComponent<Text> ();
					int num_copy = int.Parse (text.text);
					num_copy--;
					if (num_copy < 0) {
						return;
					}
					ChangeBtnNum (btn_copy, num_copy);
					if (num_copy == 0) {
						Vector3 endPosition = btn_copy.transform.position;
						endPosition.y -= 100;
						btn_copy.transform.DOMove (endPosition, 0.2f).OnComplete (() => {
							btn_copy.gameObject.SetActive (false);
						});
					}
					if (ComputeChoosed() < chooseMax) {
						Btn_Sure.interactable = false;
					}
				}
				break;
			}
		}
		//确定按钮点击
		public void Btn_sure_Click(){
			if (sureBtnClickCallback != null) {
				// chooseResources comes from the most recent ComputeChoosed, which every pick or
				// removal that changed a count ends with.
				sureBtnClickCallback (chooseType,chooseResources);
			}
			// Resetting adds discard picks back to the source buttons and clears the chosen pile
			// before the panel hides.
			Btn_cancel_Click ();
			gameObject.SetActive (false);
		}
		//计算选中的资源的数量
		private int ComputeChoosed(){
			// For example, chosen texts "2","0","1","0","0" build [1,1,3] and return 3.
			chooseResources = new List<int> ();
				for (int i = 0; i < Btn_Copys.Count; i++) {
					GameObject btn_copy = Btn_Copys [i];
					Text text = btn_copy.transform.GetChild (1).GetComponent<Text> ();
					int num = int.Parse (text.text);
					for (int j = 0; j < num; j++) {
						chooseResources.Add (i+1);
					}
				}
			return chooseResources.Count;
		}
		//取消按钮点击
		public void Btn_cancel_Click(){
			ResetView ();
		}
		public void CloseView(){
			gameObject.SetActive (false);
			ResetView ();
		}
		//重置界面
		public void ResetView(){
			for (int i = 0; i < Btns.Count; i++) {
				GameObject btn = Btns [i];
				GameObject btn_copy = Btn_Copys [i];
				Text text = btn.transform.GetChild (1).GetComponent<Text> ();
				int num = int.Parse (text.text);
				text = btn_copy.transform.GetChild (1).GetComponent<Text> ();
				int num_copy = int.Parse (text.text);
				// Chosen counts are added back to the available buttons before being cleared, so
				// discard totals come back unchanged; monopoly and harvest never took from them.
				ChangeBtnNum (btn, chooseType == 1 ? num + num_copy : num);
				ChangeBtnNum (btn_copy, 0);
				// Moves the button straight back down 100 units without a tween, undoing the
				// slide-up, so the next slide starts from the same place.
				if (btn_copy.activeSelf) {
					Vector3 endPosition = btn_copy.transform.position;
					endPosition.y -= 100;
					btn_copy.transform.position = endPosition;
					btn_copy.SetActive (false);
				}
            }
			Btn_Sure.interactable = false;
		}
	}
}
