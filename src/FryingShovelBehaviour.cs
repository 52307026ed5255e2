/*
 * Lets the player stir the wok with a shovel. A touch starts a drag that makes the shovel follow
 * the pointer in its own z plane. On the first touch, if the shovel is held by a panda hand, it
 * moves to the hand's parent and the hand is hidden. Once the accumulated moving time reaches
 * movingTimeLimit, the shovel disables its collider and destroys itself.
 */
using UnityEngine;

public class FryingShovelBehaviour : MonoBehaviour
{
	bool isDragged;
	SoundBehavior soundBehavior;
	bool isDetached;

	Vector3 lastPosition = Vector3.zero;
	float movingTime;
	float movingTimeLimit = 5;

	// Use this for initialization
	void Start ()
	{
		soundBehavior = (SoundBehavior)FindObjectOfType (typeof(SoundBehavior));
	}
	
	// Update is called once per frame
	void Update ()
	{	
		if (isDragged) {
			if (Input.GetMouseButton (0)) {
				doMove ();
			} else if (Input.GetMouseButtonUp (0)) {
				isDragged = false;
			}
			
			recordMovingTime ();
		}
	}

	void LateUpdate ()
	{
		if (assertMovingTimeReached ()) {
			GetComponent<Collider>().enabled = false;			
			Destroy (gameObject);
		}
	}
	
	void OnTouch (UnityInputDetectorTouch t)
	{
		isDragged = true;
		detachFromPandaHand ();
	}

	void detachFromPandaHand ()
	{
		if (!isDetached) {
			PandaHandBehaviour[] pandaHands = (PandaHandBehaviour[])FindObjectsOfType (typeof(PandaHandBehaviour));
			foreach (PandaHandBehaviour pandaHand in pandaHands) {
				if (transform.parent == pandaHand.transform) {
					isDetached = true;
					transform.parent = pandaHand.transform.parent;
					pandaHand.hideHand ();
					break;
				}
			}
		}
	}
	
	void doMove ()
	{
		Vector3 mouseWorldPoint = Camera.mainCamera.ScreenToWorldPoint (Input.mousePosition);
		transform.position = new Vector3 (mouseWorldPoint.x, mouseWorldPoint.y, transform.position.z);
	}

	void recordMovingTime ()
	{
		// A zero vector marks that no point is recorded yet, so the first call starts from the
		// current pointer position.
		if (lastPosition == Vector3.zero) {
			lastPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		}

		Vector3 mouseWorldPoint = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// Only moves beyond 0.2 world units count, and each such frame adds its frame time, so a
		// limit of 5 means 5 seconds of actual stirring.
		if (Vector3.Distance (lastPosition, mouseWorldPoint) > 0.2f) {
			lastPosition = mouseWorldPoint;
			movingTime += Time.deltaTime;
			
			if (!soundBehavior.isAudioPlaying ()) {
				soundBehavior.playClipByType (SoundBehavior.SoundEnum.S016FRYFOOD);
			}
			
			Debug.Log ("movingTime: " + movingTime);
		}
	}

	bool assertMovingTimeReached ()
	{
		bool isReached = false;
		if (movingTime >= movingTimeLimit) {
			isReached = true;
		}
		return isReached;
	}
}
