/*
 * Handles the mixer's start button. When enabled, a touch removes all ingredients, plays milk
 * animation 1 and chains animation 2 after it, then stops the blinking. From then on, Update
 * restarts the mixing clip whenever no sound is playing, until disableButton turns that and the
 * button off.
 */
using UnityEngine;

public class buttonBehavior : MonoBehaviour {
	private PackedSprite buttonAnim;
	public bool isButtonEnabled;
	
	MilkBehavior milkBehavior;
	SoundBehavior soundBehavior;
	
	IngredientBehavior[] ingredientBehaviors;
	bool doPlayMixClip;
	
	void Start(){
		milkBehavior = (MilkBehavior)FindObjectOfType(typeof(MilkBehavior));
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
		ingredientBehaviors = (IngredientBehavior[]) FindObjectsOfType(typeof(IngredientBehavior));
		buttonAnim = GetComponentInChildren<PackedSprite>();
	}
	
	void Update(){
		// Checked every frame; stopClip runs first so the mix clip starts alone.
		if(doPlayMixClip && !soundBehavior.isAudioPlaying()){
			soundBehavior.stopClip();
			soundBehavior.playClipByType(SoundBehavior.SoundEnum.S026STARTMIXING);
		}
	}

	public void StartButtonBlink() {
		buttonAnim.PlayAnim(0);
	}
	
	public void StopButtonBlink() {
		doPlayMixClip = true;
		buttonAnim.StopAnim();
		soundBehavior.stopClip();
	}

	void OnTouch(){
		if(isButtonEnabled){
		
			foreach(IngredientBehavior ingredientBehavior in ingredientBehaviors){
				ingredientBehavior.DestroyIngredient();
			}
			
			milkBehavior.PlayMilkAnim(1);
			milkBehavior.milkAnim.SetAnimCompleteDelegate(playMilkAnim);
			StopButtonBlink();	
		}
	}
	
	public void disableButton(){
		doPlayMixClip = false;
		isButtonEnabled = false;
	}
	
	void playMilkAnim (SpriteRoot s) {
		milkBehavior.PlayMilkAnim(2);
	}
}
