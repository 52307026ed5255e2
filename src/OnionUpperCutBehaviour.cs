/*
 * The top of the onion, removed by a single touch. separateParts plays the cut sound, disables the
 * collider and plays the split animation. It then moves the part up one unit over a second before
 * destroying it, which OnionCutBehaviour watches for.
 */
using UnityEngine;

public class OnionUpperCutBehaviour : MonoBehaviour
{
	bool touched;
	Vector3 touchPoint;
	SoundBehavior soundBehavior;
	
	// Use this for initialization
	void Start ()
	{
		soundBehavior = (SoundBehavior)FindObjectOfType (typeof(SoundBehavior));
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTouch (UnityInputDetectorTouch t)
	{	
		separateParts ();
	}

	void trySeparateParts ()
	{
		if (Input.GetMouseButtonUp (0)) {
			if (touched) {
				Vector3 touchPoint = getTouchPoint ();
				if (assertPointInBounds (touchPoint) && assertMinimalDistance (this.touchPoint, touchPoint)) {
					separateParts ();
				}
			} else {
				touched = false;
			}
		}
	}
	
	Vector3 getTouchPoint ()
	{
		Vector3 mousePosition = Camera.mainCamera.ScreenToWorldPoint (Input.mousePosition);
		// The pointer is projected into this part's z plane before the box bounds check.
		mousePosition = new Vector3 (mousePosition.x, mousePosition.y, transform.position.z);
		return mousePosition;
	}
	
	bool assertPointInBounds (Vector3 point)
	{
		bool inBounds = false;
		if (GetComponent<BoxCollider>().bounds.Contains (point)) {
			inBounds = true;
		}
		
		return inBounds;
	}
	
	bool assertMinimalDistance (Vector3 pointFirst, Vector3 pointSecond)
	{
		bool isMinimal = false;
		
		float distance = Vector3.Distance (pointFirst, pointSecond);
		if (distance >= 0.0f) {
			isMinimal = true;
		}
		
		return isMinimal;
	}

	void separateParts ()
	{
		soundBehavior.playClipByType (SoundBehavior.SoundEnum.S010CUTAPPLE);
		
		// The collider goes off first so the part can't be cut again during its move.
		GetComponent<Collider>().enabled = false;
		GetComponent<PackedSprite> ().PlayAnim (0);
		
		removeCutLine ();

		iTween.MoveBy (gameObject,
		               iTween.Hash ("amount", new Vector3 (0, 1, 0), "time", 1, "oncomplete", "destroyUpperPart", "oncompletetarget",
			gameObject, "easetype", iTween.EaseType.easeOutQuint)
		);
	}

	void removeCutLine ()
	{
		CutLineShiningBehaviour cutLine = GetComponentInChildren<CutLineShiningBehaviour> ();
		// The shine is moved to the parent so it is not destroyed with this part and can finish
		// within its one-second lifetime.
		cutLine.transform.parent = transform.parent;
		cutLine.playShiningAnimation ();
		Destroy (cutLine.gameObject, 1);
		
		Destroy (transform.FindChild ("CutLine").gameObject);
	}
	
	void destroyUpperPart ()
	{
		Destroy (gameObject);
	}
}
