/*
 * Holds one road's owner seat (-1 means unowned), its two end points and the roads linked at each
 * end. It passes clicks to clickRoadCallback and toggles a highlight tag that scales to 0.9.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadControl : MonoBehaviour {
	public int playerSeat=-1;//玩家座位号，代表道路的归属
	public BuildControl leftBuildControl;//左点
	public BuildControl rightBuildControl;//右点
	public List<RoadControl> leftRoadControls=new List<RoadControl>();//左点连接的道路集合
	public List<RoadControl> rightRoadControls=new List<RoadControl>();//右点连接的道路集合
	public float rotateAngle;//道路的角度
	public ChooseTagControl HightlightTagControl;//选中高亮的标志

	public System.Action<RoadControl> clickRoadCallback;//空道路点击回调

	public void ClickRoad(){
		if (clickRoadCallback != null) {
			clickRoadCallback (this);
		}
	}

	public void ResetRoadControl(){
		// Marks the road as unowned again and destroys only its first child object.
		playerSeat = -1;
		if (transform.childCount > 0) {
			Destroy (transform.GetChild (0).gameObject);
		}
	}

	public void ShowTag(bool toLight){
		if (toLight) {
			HightlightTagControl.gameObject.SetActive (true);
			HightlightTagControl.DoTagScale (0.9f);
		} else {
			HightlightTagControl.gameObject.SetActive (false);
			HightlightTagControl.MoveTagScale ();
		}
	}
}
