/*
 * Moves the hand with an iTween tween and reports whether it has arrived; the knife checks this
 * before it allows a cut.
 */
using UnityEngine;

public class OrangeHandBehaviour : MonoBehaviour {
	
	private bool isReady = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//-------------------------------------------------------------
	//----------------------Public methods-------------------------
	//-------------------------------------------------------------
	public void moveToPosition(Vector3 position) {
		isReady = false;
		// isReady stays false during the 1.5 second move. iTween then calls setIsReady by name on
		// this object, and that reaches the private method.
		iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", 1.5f, "oncomplete", "setIsReady", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));	
	}
	
	
	//-------------------------------------------------------------
	//----------------------Private methods------------------------
	//-------------------------------------------------------------
	private void setIsReady() {
		isReady = true;
	}
	
	public bool getIsReady() {
		return isReady;
	}
}
