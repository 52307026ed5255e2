/*
 * Forwards touches on the button to MixerBehaviour.turnOn. Once mixing has started, each mouse
 * release returns the packed sprite to its static frame.
 */
using UnityEngine;

public class MixerButtonBehaviour : MonoBehaviour {
	private MixerBehaviour mixer;
	private SoundBehavior soundBehavior;
	
	// Use this for initialization
	void Start () {
		mixer = FindObjectOfType(typeof(MixerBehaviour)) as MixerBehaviour;
		soundBehavior = FindObjectOfType(typeof(SoundBehavior)) as SoundBehavior;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonUp(0)) {
			if (mixer.getIsStarted()) {
				GetComponent<PackedSprite>().RevertToStatic();
			}
		}
	}

	void OnTouch(UnityInputDetectorTouch t) {
		// start mixing
		mixer.turnOn();
	}
	
	public void setButtonGlowing(bool isGlowing) {
		if (isGlowing) {
			GetComponent<PackedSprite>().PlayAnim(0);
		} else {
			GetComponent<PackedSprite>().PlayAnim(1);
		}
	}

	/// <summary>
	/// Always shows animation 1 whatever the flag; the flag only decides whether the collider can
	/// receive touches.
	/// </summary>
	public void activateButton(bool buttonActive) {
		GetComponent<PackedSprite>().PlayAnim(1);
		collider.enabled = buttonActive;
	}
}
