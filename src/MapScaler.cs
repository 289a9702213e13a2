/*
 * Pans and pinch-zooms targetTransform from touch input while isOpen is true. Position is clamped
 * to xRange and yRange, and the uniform x/y scale is clamped to minSize and maxSize. oldDistance
 * carries the finger spread from one frame to the next; it is zeroed whenever fewer than two
 * touches are down, so the first two-finger frame only records a starting distance. PCMove and
 * PCScale apply the same clamps to mouse and scroll-wheel input.
 */
using UnityEngine;

public class MapScaler : MonoBehaviour {
	public bool isOpen;

	public Transform targetTransform;
	public float maxSize;
	public float minSize;
	/// <summary>
	/// Index 0 is the lower bound and index 1 the upper bound; yRange works the same way.
	/// </summary>
	public float[] xRange;
	public float[] yRange;

	private float oldDistance;
	void Start () {
		Input.multiTouchEnabled = true;
	}

	void Update () {
		if (isOpen) {
			if (Input.touchCount > 1) {
				if (Input.touches [0].phase == TouchPhase.Moved || Input.touches [1].phase == TouchPhase.Moved) {
					PhoneScale (Input.touches [0].position, Input.touches [1].position);
				}
			} else {	
				oldDistance = 0;
				if (Input.touchCount == 1 && Input.touches [0].phase == TouchPhase.Moved) {
					PhoneMove (Input.touches [0].deltaPosition);
				}
			}
		}
	}
	//图片移动
	private void PhoneMove(Vector3 dp){
		if (dp != Vector3.zero) {
			Vector3 mp = targetTransform.position;
			// Pan speed grows with zoom: a drag of 50 pixels at a frame time of 0.02 and scale 1
			// moves the map 0.2 units.
			mp += dp * Time.deltaTime * targetTransform.localScale.x  * 0.2f;
			targetTransform.position = mp;
			if (targetTransform.position.x < xRange [0]) {
				Vector3 tp = targetTransform.position;
				tp.x = xRange [0];
				targetTransform.position = tp;
			}
			if (targetTransform.position.x > xRange [1]) {
				Vector3 tp = targetTransform.position;
				tp.x = xRange [1];
				targetTransform.position = tp;
			}

			if (targetTransform.position.y < yRange [0]) {
				Vector3 tp = targetTransform.position;
				tp.y = yRange [0];
				targetTransform.position = tp;
			}
			if (targetTransform.position.y > yRange [1]) {
				Vector3 tp = targetTransform.position;
				tp.y = yRange [1];
				targetTransform.position = tp;
			}
		}
	}
	//图片缩放
	private void PhoneScale(Vector2 a, Vector2 b){
		float d = Vector2.Distance (a, b);
		// A near-zero distance marks a new pinch, so this frame only stores the starting spread.
		if (Mathf.Abs (oldDistance) < 0.001f) {
			oldDistance = d;
		} else {
			float s = d - oldDistance;
			// A 100-pixel change in spread changes the scale by 0.1.
			float os = s / 1000;
			targetTransform.localScale += new Vector3 (os, os, 0);
			if (targetTransform.localScale.x < minSize) {
				// Clamping sets the z scale back to 1, while the pinch steps above leave z
				// unchanged.
				targetTransform.localScale = new Vector3 (minSize, minSize, 1);
			}
			if (targetTransform.localScale.x > maxSize) {
				targetTransform.localScale = new Vector3 (maxSize, maxSize, 1);
			}
			oldDistance = d;
		}
	}
	//PC移动
	private void PCMove(){
		if (Input.GetAxis ("Fire1") > 0) {
			float s = targetTransform.localScale.x * 0.2f;
			targetTransform.Translate (Vector3.right * Input.GetAxis ("Mouse X") * s);
			Vector3 tp = targetTransform.position;
			if (tp.x < xRange [0]) {
				tp.x = xRange [0];
				targetTransform.position = tp;
			}
			if (tp.x > xRange [1]) {
				tp.x = xRange [1];
				targetTransform.position = tp;
			}

			targetTransform.Translate (Vector3.up * Input.GetAxis ("Mouse Y") * s);
			tp = targetTransform.position;
			if (tp.y < yRange [0]) {
				tp.y = yRange [0];
				targetTransform.position = tp;
			}
			if (tp.y > yRange [1]) {
				tp.y = yRange [1];
				targetTransform.position = tp;
			}
		}
		// Releasing Space recentres x and y at 0 and restores scale 1, without clamping to the
		// ranges.
		if (Input.GetKeyUp (KeyCode.Space)) {
			Vector3 tp = targetTransform.position;
			tp.x = 0;
			tp.y = 0;
			targetTransform.position = tp;
			targetTransform.localScale = new Vector3 (1, 1, 1);
		}
	}
	//PC缩放
	private void PCScale(){
		float s = Input.GetAxis ("Mouse ScrollWheel");
		// Scroll values of 0.05 or less are ignored as noise.
		if (Mathf.Abs (s) > 0.05f) {
			targetTransform.localScale += new Vector3 (s, s, 0);
			if (targetTransform.localScale.x < minSize) {
				targetTransform.localScale = new Vector3 (minSize, minSize, 1);
			}
			if (targetTransform.localScale.x > maxSize) {
				targetTransform.localScale = new Vector3 (maxSize, maxSize, 1);
			}
		}
	}

	public void MoveToPosition(Vector3 toPosition){
		// Translate moves by this offset relative to the current position, in the transform's
		// local axes, rather than to an absolute point.
		targetTransform.Translate (toPosition);
	}
}
