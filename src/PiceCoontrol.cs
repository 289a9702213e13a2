/*
 * Holds one hex tile's number, resource type and surrounding points. It passes clicks to whoever
 * set clickBuildCallback and toggles the tile's highlight tag.
 */
using UnityEngine;
using System.Collections.Generic;

public class PiceCoontrol : MonoBehaviour {
	public int num;//六边形编号，根据位置命名
	public int resourceType;//资源类型，即图片背景。0，1，2，3，4，5分别代表木头，砖头，羊，稻谷，石头，沙漠
	public List<BuildControl> buildControls=new List<BuildControl>();//周围点集合
	public ChooseTagControl HightlightTagControl;//选中的高亮标志

	public System.Action<PiceCoontrol> clickBuildCallback;//空pice被点击的回调

	public void ClickPice(){
		if (clickBuildCallback != null) {
			clickBuildCallback (this);
		}
	}
	//在开始新游戏时清空pice信息
	public void ResetPiceControl(){
		num = 0;
		if (transform.childCount > 0) {
			Destroy (transform.GetChild (0).gameObject);
		}
	}
	//显示标签
	public void ShowTag(bool toLight){
		if (toLight) {
			HightlightTagControl.gameObject.SetActive (true);
			HightlightTagControl.DoTagScale (0.8f);
		} else {
			HightlightTagControl.gameObject.SetActive (false);
			HightlightTagControl.MoveTagScale ();
		}
	}
}
