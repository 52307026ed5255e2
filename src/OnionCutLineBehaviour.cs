/*
 * One cut line on the onion, hidden with its collider off until OnionCutBehaviour calls
 * setLineVisible(true), which also plays its first animation. A touch uncovers the line: the cut
 * sound plays, the shine animation runs, the line and its collider go off, the CutSolidLine child
 * shows, and isCut turns true for the owner to poll.
 */
using UnityEngine;

public class OnionCutLineBehaviour : MonoBehaviour
{
	public int lineId;

	bool isCut;
	
	bool touched;
	Vector3 touchPoint;
	
	Transform solidLine;
	
	CutLineShiningBehaviour cutLineShining;
	
	SoundBehavior soundBehavior;
	
	// Use this for initialization
	void Start ()
	{		
		soundBehavior = (SoundBehavior)FindObjectOfType (typeof(SoundBehavior));
		cutLineShining = GetComponentInChildren<CutLineShiningBehaviour> ();
		
		solidLine = transform.FindChild ("CutSolidLine");
		// The solid line stays hidden until this line is cut.
		solidLine.GetComponent<Renderer>().enabled = false;
		
		setLineVisible (false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void OnTouch (UnityInputDetectorTouch t)
	{
		uncoverSolidLine ();
	}

	void tryUncoverSolidLine ()
	{
		if (Input.GetMouseButtonUp (0)) {
			if (touched) {
				Vector3 touchPoint = getTouchPoint ();
				if (assertPointInBounds (touchPoint) && assertMinimalDistance (this.touchPoint, touchPoint)) {
					uncoverSolidLine ();
				}
			} else {
				touched = false;
			}
		}
	}
	
	Vector3 getTouchPoint ()
	{
		Vector3 mousePosition = Camera.mainCamera.ScreenToWorldPoint (Input.mousePosition);
		// Keeping the line's own z means the collider bounds check compares points in the line's
		// plane.
		mousePosition = new Vector3 (mousePosition.x, mousePosition.y, transform.position.z);
		return mousePosition;
	}
	
	bool assertPointInBounds (Vector3 point)
	{
		bool inBounds = false;
		if (GetComponent<Collider>().bounds.Contains (point)) {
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

	void uncoverSolidLine ()
	{
		soundBehavior.playClipByType (SoundBehavior.SoundEnum.S010CUTAPPLE);
	
		cutLineShining.playShiningAnimation ();
		// Turning the collider off means a second touch can't replay the sound or the shine.
		GetComponent<Collider>().enabled = false;
		GetComponent<Renderer>().enabled = false;
		solidLine.GetComponent<Renderer>().enabled = true;
		isCut = true;
	}

	public bool getIsCut ()
	{
		return isCut;
	}

	public void setLineVisible (bool visible)
	{
		GetComponent<Renderer>().enabled = visible;
		GetComponent<Collider>().enabled = visible;
		
		if (visible) {
			GetComponent<PackedSprite> ().PlayAnim (0);
		}
	}
}
