/*
 * The top part of the onion, which comes off when touched. It plays a cut sound, switches off its
 * collider and plays its sprite and shine animations. It then removes its CutLine child, slides up
 * one unit over a second and destroys itself. ownOnionCutting treats that destruction as the end
 * of its first phase.
 */
using UnityEngine;

public class ownOnionUpperCutBehaviour : MonoBehaviour {

	private bool touched;
	private Vector3 touchPoint;
	private SoundBehavior soundBehavior;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTouch(UnityInputDetectorTouch t) {
		if (soundBehavior == null) {
			soundBehavior = FindObjectOfType(typeof(SoundBehavior)) as SoundBehavior;
		}
		soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S010CUTAPPLE);
		separateParts();
	}

	private void trySeparateParts() {
		if (Input.GetMouseButtonUp(0)) {
			if (touched) {
				Vector3 touchEndPoint = getTouchPoint();
				// Accepts the release only if the end point is inside the box collider and at
				// least 0.9 units from touchPoint, a shorter minimum than the cut lines use.
				if (assertPointInBounds(touchEndPoint) && assertMinimalDistance(touchPoint, touchEndPoint)) {
					if (soundBehavior == null) {
						soundBehavior = FindObjectOfType(typeof(SoundBehavior)) as SoundBehavior;
					}
					soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S010CUTAPPLE);
					separateParts();
				}
			} else {
				touched = false;
			}
		}
	}

	private Vector3 getTouchPoint() {
		Vector3 touchPoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		touchPoint = new Vector3(touchPoint.x, touchPoint.y, this.transform.position.z);
		return touchPoint;
	}

	private bool assertPointInBounds(Vector3 point) {
		bool isPointInBounds = false;
		if (GetComponent<BoxCollider>().bounds.Contains(point)) isPointInBounds = true;
		return isPointInBounds;
	}

	private bool assertMinimalDistance(Vector3 pointFirst, Vector3 pointSecond) {
		bool isMinimalDistance = false;
		float distance = Vector3.Distance(pointFirst, pointSecond);
		if (distance >= 0.9f) isMinimalDistance = true;
		return isMinimalDistance;
	}

	private void separateParts() {
		// The collider goes off first so the part stops taking touches while it moves away.
		collider.enabled = false;
		GetComponent<PackedSprite>().PlayAnim(0);
		GetComponentInChildren<ownCutLineShiningBehaviour>().playShiningAnimation();
		Destroy(this.transform.FindChild("CutLine").gameObject);
		iTween.MoveBy(this.gameObject, iTween.Hash("amount", new Vector3(0.0f, 1.0f, 0.0f), 
		                                           "time", 1.0f, 
		                                           "oncomplete", "destroyUpperPart", 
		                                           "oncompletetarget", this.gameObject, 
		                                           "easetype", iTween.EaseType.easeOutQuint));
	}

	private void destroyUpperPart() {
		// The MoveBy tween's oncomplete calls this by name.
		Destroy(this.gameObject);
	}
}
