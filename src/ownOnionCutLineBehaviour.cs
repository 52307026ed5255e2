/*
 * A guide line on the onion that starts hidden and untouchable and becomes visible and touchable
 * through setLineVisible(true). A touch replaces it with its solid line and plays the shine
 * animation and a cut sound. It also marks the line cut for ownOnionCutting to read.
 */
using UnityEngine;

public class ownOnionCutLineBehaviour : MonoBehaviour {

	/// <summary>
	/// Sets the order in which ownOnionCutting shows the lines; it is matched against a counter
	/// starting at 0.
	/// </summary>
	public int lineId;
	
	private Transform solidLine;
	private bool isCut;
	private bool touched;
	private Vector3 touchPoint;
	private SoundBehavior soundBehavior;
	private ownCutLineShiningBehaviour cutLineShining;

	// Use this for initialization
	void Start () {
		cutLineShining = GetComponentInChildren<ownCutLineShiningBehaviour>();
		solidLine = transform.FindChild("CutSolidLine");
		solidLine.renderer.enabled = false;
		setLineVisible(false);
	}

	// Update is called once per frame
	void Update () {

	}
	
	void OnTouch(UnityInputDetectorTouch t) {
		uncoverSolidLine();
		// SoundBehavior is looked up on the first touch and cached after that.
		if (soundBehavior == null) {
			soundBehavior = FindObjectOfType(typeof(SoundBehavior)) as SoundBehavior;
		}
		soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S010CUTAPPLE);
	}

	/// <summary>
	/// On mouse release, uncovers the line only if a touch was recorded and the release point lies
	/// inside the collider bounds. The release must also be at least 1.5 world units from
	/// touchPoint.
	/// </summary>
	private void tryUncoverSolidLine() {
		if (Input.GetMouseButtonUp(0)) {
			if (touched) {
				Vector3 touchEndPoint = getTouchPoint();
				if (assertPointInBounds(touchEndPoint) && assertMinimalDistance(touchPoint,touchEndPoint)) {
					uncoverSolidLine();
					if (soundBehavior == null) {
						soundBehavior = FindObjectOfType(typeof(SoundBehavior)) as SoundBehavior;
					}
					soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S010CUTAPPLE);
				}
			} else {
				touched = false;
			}
		}
	}

	private Vector3 getTouchPoint() {
		Vector3 touchPoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		// The point is moved to this object's z so the bounds test compares only x and y.
		touchPoint = new Vector3(touchPoint.x, touchPoint.y, this.transform.position.z);
		return touchPoint;
	}

	private bool assertPointInBounds(Vector3 point) {
		bool isPointInBounds = false;
		if (collider.bounds.Contains(point)) isPointInBounds = true;
		return isPointInBounds;
	}

	private bool assertMinimalDistance(Vector3 pointFirst, Vector3 pointSecond) {
		bool isMinimalDistance = false;
		float distance = Vector3.Distance(pointFirst, pointSecond);
		if (distance >= 1.5f) isMinimalDistance = true;
		return isMinimalDistance;
	}

	private void uncoverSolidLine() {
		cutLineShining.playShiningAnimation();
		// With the collider off, the line no longer takes touches after being cut.
		collider.enabled = false;
		renderer.enabled = false;
		solidLine.renderer.enabled = true;
		isCut = true;
	}
	
	public bool getIsCut() {
		return isCut;
	}
	
	public void setLineVisible(bool visible) {
		renderer.enabled = visible;
		collider.enabled = visible;
		if (visible) GetComponent<PackedSprite>().PlayAnim(0);
	}
}
