/*
 * Touching the knife plays its animation and calls doChop only once the hand has finished moving,
 * and its collider is on only from the end of moveIn's tween until disableAndMoveOut or restart.
 */
using UnityEngine;

public class ChopKnifeBehaviour : MonoBehaviour {

    private ChoppingBehaviour choppingBehaviour;
    private ChopHandBehaviour hand;

	void Start () {
		choppingBehaviour = transform.parent.GetComponentInChildren<ChoppingBehaviour>();
        hand = transform.parent.GetComponentInChildren<ChopHandBehaviour>();
		collider.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnTouch(UnityInputDetectorTouch t)	{
		if (hand.getIsReady()) {
			animation.Play();
			choppingBehaviour.doChop();
		}
	}
	
	public void restart() {
        // Rerunning Start turns the collider off; a moveIn under way still turns it on when its
        // tween completes.
        Start();
	}
	
    public void moveIn(Vector3 position) {
		
		iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", 1.0f, "oncomplete", "activateKnife", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));
	}
	
    public void disableAndMoveOut(Vector3 position) {
    	collider.enabled = false;
		iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", 1.0f, "easetype", iTween.EaseType.easeInOutQuad));
	}
	
	private void activateKnife() {
		collider.enabled = true;
	}
}
