/*
 * Sequences preparing the onion: the player cuts off the top, then cuts each line in turn, then
 * chops the main part. LateUpdate advances the state by watching for the upper and main child
 * objects to be destroyed by their own behaviours, and by polling the current line's getIsCut.
 * After the last line the onion animates and rotates. Only then are the lines removed and the
 * chopping and slice components enabled.
 */
using UnityEngine;

public class OnionCutBehaviour : MonoBehaviour
{
	enum OnionCutState
	{
		CutUpperPart,
		ShowLine,CutLines,
		ChopOnion
	}
	
	OnionCutState state = OnionCutState.CutUpperPart;
	
	Transform onionUpper;
	Transform onionMain;
	Transform onionSlices;
	
	/// <summary>
	/// Lines are shown in lineId order starting at 0, so ids must run from 0 to one less than the
	/// line count; an id with no matching line yields null.
	/// </summary>
	int onionCutLineId;
	OnionCutLineBehaviour[] onionCutLines;
	OnionCutLineBehaviour currentOnionCutLine;
	
	bool isReadyToChop;
	
	// Use this for initialization
	void Start ()
	{
		onionMain = transform.FindChild ("OnionMain");
		onionUpper = transform.FindChild ("OnionUpper");
		onionSlices = onionMain.FindChild ("OnionSlices");
		
		onionCutLines = GetComponentsInChildren<OnionCutLineBehaviour> ();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	void LateUpdate ()
	{
		if (state == OnionCutState.CutUpperPart) {		
			if (assertUpperPartDone ()) {
				state = OnionCutState.ShowLine;
			}

		} else if (state == OnionCutState.ShowLine) {
			currentOnionCutLine = getOnionCutLine (onionCutLineId);
			currentOnionCutLine.setLineVisible (true);

			state = OnionCutState.CutLines;
			
		} else if (state == OnionCutState.CutLines) {
			if (assertCutLineDone ()) {
				onionCutLineId++;
				if (onionCutLineId < onionCutLines.Length) {
					state = OnionCutState.ShowLine;
				} else {
					state = OnionCutState.ChopOnion;
					prepareOnionToChop ();
				}
			}
		} else if (state == OnionCutState.ChopOnion) {
			if (assertMainPartDone ()) {
				Destroy (gameObject);
			}	
		}
	}

	void prepareOnionToChop ()
	{		
		onionMain.GetComponent<PackedSprite> ().PlayAnim (0);
		// RotateBy amounts are in full turns, so 0.25 on z is a quarter turn, starting after half
		// a second and lasting one second.
		iTween.RotateBy (gameObject,
		                 iTween.Hash ("amount", new Vector3 (0, 0, 0.25f), "time", 1, "delay", 0.5f, "oncomplete", "setReadyToChop",
			"oncompletetarget", gameObject,
			"easetype", iTween.EaseType.easeInOutQuad)
		);
	}

	void setReadyToChop ()
	{
		foreach (OnionCutLineBehaviour onionCutLine in onionCutLines) {
			Destroy (onionCutLine.gameObject);
		}
		
		onionMain.GetComponent<ChoppingBehaviour> ().enabled = true;
		onionMain.GetComponentInChildren<ChopSlicesBehaviour> ().enabled = true;
		
		isReadyToChop = true;
	}
	
	public bool getIsReadyToChop ()
	{
		return isReadyToChop;
	}

	bool assertCutLineDone ()
	{
		return currentOnionCutLine.getIsCut ();
	}

	OnionCutLineBehaviour getOnionCutLine (int lineId)
	{
		OnionCutLineBehaviour onionCutLine = null;
		foreach (OnionCutLineBehaviour someOnionCutLine in onionCutLines) {
			if (someOnionCutLine.lineId == lineId) {
				onionCutLine = someOnionCutLine;
				break;
			}
		}
		
		return onionCutLine;
	}

	bool assertUpperPartDone ()
	{
		return assertObjectIsNull (onionUpper);
	}

	bool assertMainPartDone ()
	{
		return assertObjectIsNull (onionMain);
	}
	
	bool assertObjectIsNull (Object nullObject)
	{
		bool isNull = false;
		// Unity's equality check treats a destroyed object as null, which is how the finished
		// parts are detected.
		if (nullObject == null) {
			isNull = true;
		}
		
		return isNull;
	}
}
