/*
 * When touched while the hand reports ready, the knife plays its cut clip and animation and asks
 * the chopping behaviour for one chop. Its collider, and with it touch, is switched off at Start
 * and by disableAndMoveOut. It is switched back on only when the moveIn tween completes.
 */
using UnityEngine;

public class ownChopKnifeBehaviour : MonoBehaviour {
	public AudioClip cutOnionClip;

	private ownChoppingBehaviour choppingBehaviour;
	private ownChopHandBehaviour hand;
	private SoundBehavior soundBehavior;

	// Use this for initialization
	void Start () {
		// Both searches start from the parent, so they find the components on whatever object the
		// knife is currently parented to.
		choppingBehaviour = transform.parent.GetComponentInChildren<ownChoppingBehaviour>();
		hand = transform.parent.GetComponentInChildren<ownChopHandBehaviour>();
		collider.enabled = false;
		soundBehavior = FindObjectOfType(typeof(SoundBehavior)) as SoundBehavior;
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTouch(UnityInputDetectorTouch t) {
		if (hand.getIsReady()) {
			audio.PlayOneShot(cutOnionClip);
			animation.Play();
			choppingBehaviour.doChop();
		}
	}

	public void restart() {
		// Re-running Start refreshes those references after reparenting and turns the collider off
		// until a pending moveIn completes.
		Start();
	}
	
	public void moveIn(Vector3 position) {
		iTween.MoveTo(gameObject, iTween.Hash("position", position, 
		                                     "time", 1.0f, 
		                                     "oncomplete", "activateKnife", 
		                                     "oncompletetarget", this.gameObject, 
		                                     "easetype", iTween.EaseType.easeInOutQuad));
	}
	
	public void disableAndMoveOut(Vector3 position) {
		collider.enabled = false;
		iTween.MoveTo(gameObject, iTween.Hash("position", position, 
		                                      "time", 1.0f, 
		                                      "easetype", iTween.EaseType.easeInOutQuad));
	}
	
	void activateKnife() {
		collider.enabled = true;
	}
}
