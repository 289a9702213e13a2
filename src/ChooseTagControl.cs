using UnityEngine;
using DG.Tweening;

/// <summary>
/// The highlight tag of a tile or road: it breathes between its own size and the given scale
/// until it is stopped.
/// </summary>
public class ChooseTagControl : MonoBehaviour {
	private Tweener scaleTweener;//缩放动画

	//开始缩放
	public void DoTagScale(float toScale){
		MoveTagScale ();
		scaleTweener = transform.DOScale (toScale, 0.5f).SetLoops (-1, LoopType.Yoyo);
	}
	//停止缩放，恢复原大小
	public void MoveTagScale(){
		if (scaleTweener != null) {
			scaleTweener.Kill ();
			scaleTweener = null;
		}
		transform.localScale = Vector3.one;
	}
}
