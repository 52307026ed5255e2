/*
 * Animates the panda. Ten seconds after start, then every eight seconds and on each touch release,
 * it plays either the wave or the blink animation at random, skipping the request while an
 * animation is already playing. The up-hand is hidden at start. The private helpers switch the eye
 * and mouth sprite frames and show or hide the hand renderers.
 */
using UnityEngine;

public class PandaBehaviour : MonoBehaviour 
{ 
	private Transform handDown;
	private Transform handUp;
	private Transform head;
	private Transform mouth;
	private Transform eyes;
	
	void Start()
	{
		handDown = transform.FindChild("HandDown");
		handUp = transform.FindChild("HandUp");
		head = transform.FindChild("Head");
		mouth = head.FindChild("Mouth");
		eyes = head.FindChild("Eyes");
		
		hideHandUp();
		// playAnimationPeriodically schedules itself again after each run, which keeps the
		// eight-second cycle going.
		Invoke("playAnimationPeriodically", 10);
	}
	
	void Update()
	{
		
	}
		
	private void OnTouchRelease(UnityInputDetectorTouch touch)
	{
		playRandomAnimation();
	}
	
	private void playAnimationPeriodically() {
		playRandomAnimation();
		Invoke("playAnimationPeriodically", 8);
	}
	
	public void playRandomAnimation() {
		// The check means neither taps nor the timer cut a running animation short.
		if (!animation.isPlaying) {
			// With int arguments Random.Range excludes the maximum, so i is 0 or 1, giving even
			// odds of a wave or a blink.
			int i = Random.Range(0, 2);
			if (i > 0) {
				playWavingAnimation();
			}
			else {
				playBlinkingAnimation();
			}
		}
	}
	
	public void playWavingAnimation() {
		animation.Play("PandaWaveAnimation");
	}
	
	public void playBlinkingAnimation() {
		animation.Play("PandaBlinkAnimation");
	}
	
	private void eyesBlink() {
		PackedSprite[] spriteInChildren = eyes.GetComponentsInChildren<PackedSprite>();
		foreach (PackedSprite sprite in spriteInChildren) {
			sprite.PlayAnim(0);
		}
	}
	
	private void eyesClose() {
		PackedSprite[] spriteInChildren = eyes.GetComponentsInChildren<PackedSprite>();
		foreach (PackedSprite sprite in spriteInChildren) {
			sprite.PlayAnim(1);
		}
	}
	
	private void showHandUp() {
		// The up-hand toggles the first Renderer found under it, while the down-hand toggles its
		// own renderer.
		handUp.GetComponentInChildren<Renderer>().enabled = true;
	}
	
	private void hideHandUp() {
		handUp.GetComponentInChildren<Renderer>().enabled = false;
	}
	
	private void showHandDown() {
		handDown.renderer.enabled = true;
	}
	
	private void hideHandDown() {
		handDown.renderer.enabled = false;
	}
	
	private void showSmile() {
		mouth.GetComponent<PackedSprite>().PlayAnim(0);
	}
	
	private void showWow() {
		mouth.GetComponent<PackedSprite>().PlayAnim(1);
	}
	
	private void showNormalMouth() {
		// This returns the mouth sprite to its static frame instead of playing one of its
		// animations.
		mouth.GetComponent<PackedSprite>().RevertToStatic();
	}
}
