/*
 * Cuts the orange once when touched. Its collider stays off until the move-in tween finishes and
 * calls activateKnife, and a touch counts only while the hand reports ready. HasChopped is set on
 * the first cut and is never cleared; OrangeCuttingBehaviour polls it.
 */
using UnityEngine;

public class OrangeKnifeBehaviour : MonoBehaviour {

	public bool HasChopped { get; private set; }
	
	private OrangeHandBehaviour hand;
	private SoundBehavior soundBehavior;
	
	// Use this for initialization
	void Start () {
		hand = transform.parent.GetComponentInChildren<OrangeHandBehaviour>();
		collider.enabled = false;
		HasChopped = false;
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTouch(UnityInputDetectorTouch t)
	{
		if(hand.getIsReady() && !HasChopped) {
			soundBehavior.playClipByType(SoundBehavior.SoundEnum.S043CUTORANGE);
			animation.Play();
			HasChopped = true;
		}
	}
	
	public void moveIn(Vector3 position) {
		iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", 1.0f, "oncomplete", "activateKnife", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInOutQuad));	
	}
	
	public void disableAndMoveOut(Vector3 position) {
		// Turning the collider off first stops further touches while the knife slides back.
		collider.enabled = false;
		iTween.MoveTo(gameObject, iTween.Hash("position", position, "time", 1.0f, "easetype", iTween.EaseType.easeInOutQuad));	
	}
	
	private void activateKnife() {
		collider.enabled = true;
	}
}
