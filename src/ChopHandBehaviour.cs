/*
 * Moves the chop hand over 1.5 seconds with iTween and reports through getIsReady whether that
 * move has finished: isReady is cleared when a move starts and set by the oncomplete callback.
 */
using UnityEngine;

public class ChopHandBehaviour : MonoBehaviour {

    private bool isReady;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void moveToPosition(Vector3 position) {
        isReady = false;		
		iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", 1.5f, "oncomplete", "setIsReady", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
	}
	
	private void setIsReady() {
        isReady = true;
	}
	
	public bool getIsReady() {
        return isReady;
	}
}
