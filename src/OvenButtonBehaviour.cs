/*
 * Touching the button plays the turn-on sound and starts the oven, once only. The oven later calls
 * setButtonGlowing to start or stop the glow animation.
 */
using UnityEngine;

public class OvenButtonBehaviour : MonoBehaviour {
	
	private OvenBehaviour oven;
	private SoundBehavior soundBehavior;
	
	// Use this for initialization
	void Start () {
		oven = (OvenBehaviour)FindObjectOfType(typeof(OvenBehaviour));
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnTouch(UnityInputDetectorTouch t) {
		if(collider.enabled){
			soundBehavior.playClipByType(SoundBehavior.SoundEnum.S006TURNONOVEN);
			oven.turnOvenOn();
			// Disabling the collider makes the button one-shot, and the check above ignores any
			// touch that still arrives.
			collider.enabled = false;
		}
	}
	
	public void setButtonGlowing(bool isGlowing){
		if(isGlowing){
			GetComponent<PackedSprite>().PlayAnim(0);
		}else{
			GetComponent<PackedSprite>().RevertToStatic();
		}
	}
}
