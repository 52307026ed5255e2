/*
 * Steps one onion through its cutting phases in LateUpdate. It waits for the upper part to be
 * removed, then shows each cut line in lineId order and waits for it to be cut. After the last
 * line it destroys the lines and turns the onion a quarter turn. When that tween ends, the
 * chopping components on the main part are enabled and isReadyToChop is set; once chopping
 * destroys the main part, this object destroys itself.
 */
using UnityEngine;

public class ownOnionCutting : MonoBehaviour {

	enum OnionCutState {
		CutUpperPart = 0,
		ShowLine = 1,
		CutLines = 2,
		ChopOnion = 3
	}

	private OnionCutState state;
	private Transform onionMain;
	private Transform onionUpper;
	private int onionCutLineId = 0;
	private ownOnionCutLineBehaviour[] onionCutLines;
	private ownOnionCutLineBehaviour currentOnionCutLine;
	private bool isReadyToChop;

	void Start () {
		onionMain = transform.FindChild("OnionMain");
		onionUpper = transform.FindChild("OnionUpper");
		onionCutLines = GetComponentsInChildren<ownOnionCutLineBehaviour>();
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	void LateUpdate() {
		if (state == OnionCutState.CutUpperPart) {
			if (assertUpperPartDone()) {
				state = OnionCutState.ShowLine;
			}
		} else if (state == OnionCutState.ShowLine) {
			// Line ids must run from 0 to count−1 without gaps, because a missing id makes
			// getOnionCutLine return null and setLineVisible then throws.
			currentOnionCutLine = getOnionCutLine(onionCutLineId);
			currentOnionCutLine.setLineVisible(true);
			state = OnionCutState.CutLines;
		} else if (state == OnionCutState.CutLines) {
			if (assertCutLineDone()) {
				onionCutLineId++;
				// For example, with three lines, ids 0, 1 and 2 are shown in turn, and the third
				// cut moves the state to ChopOnion.
				if (onionCutLineId < onionCutLines.Length) {
					state = OnionCutState.ShowLine;
				} else {
					state = OnionCutState.ChopOnion;
					// Edit the main onion
					prepareOnionToChop();
				}
			}
		} else if (state == OnionCutState.ChopOnion) {
			bool isMainPartDone = assertMainPartDone();
			if (isMainPartDone) {
				Destroy(this.gameObject);
			}
		}
	}

	private void prepareOnionToChop() {
		onionMain.GetComponent<PackedSprite>().PlayAnim(0);
		foreach (ownOnionCutLineBehaviour onionCutLine in onionCutLines) {
			Destroy(onionCutLine.gameObject);
		}
		// iTween's RotateBy amount is given in full turns, so 0.25 on z turns the onion 90 degrees
		// over one second.
		iTween.RotateBy(this.gameObject, iTween.Hash("amount", new Vector3(0.0f, 0.0f, 0.25f), 
		                                             "time", 1.0f, 
		                                             "oncomplete", "setReadyToChop", 
		                                             "oncompletetarget", this.gameObject, 
		                                             "easetype", iTween.EaseType.easeInOutQuad));
	}
	
	/// <summary>
	/// iTween calls this by name when the rotation completes.
	/// </summary>
	private void setReadyToChop() {
		onionMain.GetComponent<ownChoppingBehaviour>().enabled = true;
		onionMain.GetComponentInChildren<ownChopSlicesBehaviour>().enabled = true;
		isReadyToChop = true;
	}

	public bool getIsReadyToChop() {
		return isReadyToChop;
	}
	
	private bool assertCutLineDone() {
		return currentOnionCutLine.getIsCut();
	}
	
	private ownOnionCutLineBehaviour getOnionCutLine(int lineId) {
		ownOnionCutLineBehaviour onionCutLine = null;
		foreach (ownOnionCutLineBehaviour onionCutLineEntry in onionCutLines) {
			if (onionCutLineEntry.lineId == lineId) {
				onionCutLine = onionCutLineEntry;
				break;
			}
		}
		return onionCutLine;
	}
	
	// Assert Methods
	private bool assertUpperPartDone() {
		return assertObjectIsNull(onionUpper);
	}

	private bool assertMainPartDone() {
		return assertObjectIsNull(onionMain);
	}

	private bool assertObjectIsNull(Object nullObject) {
		bool isNullObject = false;
		if (nullObject == null) {
			isNullObject = true;
		}
		return isNullObject;
	}
}
