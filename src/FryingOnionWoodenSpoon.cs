/*
 * Lets the player stir with a spoon held by the panda hand. The first touch detaches the spoon,
 * moves it to the wok border's depth and hides the hand; dragging then moves it with the mouse.
 * Time counts only on frames where the pointer moved more than 0.2 units from the last recorded
 * point. After 5 seconds of such movement the spoon destroys itself, which the frying manager
 * takes as frying done.
 */
using UnityEngine;

public class FryingOnionWoodenSpoon : MonoBehaviour {
	
	private bool isDragged;
	
	private GameObject panBorders;
	
	private SoundBehavior soundBehavior;
	
	private bool isDetached;
	
	private float movingTime;
	
	/// <summary>
	/// Seconds of counted stirring needed before the spoon removes itself.
	/// </summary>
	private float movingTimeLimit = 5f;
	
	/// <summary>
	/// Vector3.zero means no point has been recorded yet, so the first frame seeds it with the
	/// current pointer.
	/// </summary>
	private Vector3 lastPosition = Vector3.zero;

	// Use this for initialization
	void Start () {
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
		panBorders = GameObject.Find("wokBorder");
	}

	// Update is called once per frame
	void Update () {
		if (isDragged) {
			if (Input.GetMouseButton (0)) {
				doMove();
			} else if (Input.GetMouseButtonUp(0)) {
				isDragged = false;
			}
			
			// Runs on every dragging frame, including the frame of release.
			recordMovingTime();
		}
	}

	void LateUpdate() {
		if (assertMovingTimeReached()) {
			collider.enabled = false;
			Destroy(gameObject);
		}
	}

	void OnTouch (UnityInputDetectorTouch t) {
		isDragged = true;
		detachFromPandaHand ();
	}
	
	void detachFromPandaHand() {
		if (!isDetached) {
			// The spoon's parent must carry PandaHandBehaviour; the spoon moves up to the hand's
			// own parent, so hiding the hand does not take the spoon with it.
			PandaHandBehaviour pandaHandBehaviour = transform.parent.gameObject.GetComponent<PandaHandBehaviour> ();
			isDetached = true;
			transform.parent = pandaHandBehaviour.transform.parent;
			transform.position = new Vector3(transform.position.x, transform.position.y, panBorders.transform.position.z);
			pandaHandBehaviour.hideHand ();
		}
	}
	
	private void doMove() {
		Vector3 position = Camera.mainCamera.ScreenToWorldPoint (Input.mousePosition);
		transform.position = new  Vector3 (position.x, position.y, transform.position.z);
	}
	
	void recordMovingTime() {
		if(lastPosition == Vector3.zero) {
			lastPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		
		Vector3 currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		if(Vector3.Distance(lastPosition, currentPosition) > 0.2f) {
			lastPosition = currentPosition;
			// Only frames over the threshold add time; e.g. at 60 fps, about 300 such frames reach
			// the 5-second limit.
			movingTime += Time.deltaTime;
			if(!soundBehavior.isAudioPlaying()){
				soundBehavior.playClipByType(SoundBehavior.SoundEnum.S016FRYFOOD);
			}
			
			Debug.Log("movingTime: " + movingTime);
		}
	}
	
	private bool assertMovingTimeReached() {
		bool movingTimeReached = false;
		if(movingTime >= movingTimeLimit){
			movingTimeReached = true;
		}
		return movingTimeReached;
	}
	
}
