using UnityEngine;

public class MilkBehavior : MonoBehaviour {

	public	PackedSprite milkAnim;

	// button behaviour
	private buttonBehavior mixButton;

	//completed effect behaviour
	private CompletedEffectBehaviour completedEffectBehaviour;

	//milkshake project behaviour
	private MilkShakeProjectBehavior milkShakeProjectBehavior;
	
	// Use this for initialization
	void Start () {
		milkAnim = gameObject.GetComponentInChildren<PackedSprite>();
		completedEffectBehaviour = (CompletedEffectBehaviour)FindObjectOfType(typeof(CompletedEffectBehaviour));
		mixButton = (buttonBehavior)FindObjectOfType(typeof(buttonBehavior));
		milkShakeProjectBehavior = (MilkShakeProjectBehavior)FindObjectOfType(typeof(MilkShakeProjectBehavior));
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Only index 2 registers the callback, so finishing the mix follows only that animation.
	/// </summary>
	public void PlayMilkAnim(int animIndex){
		
		milkAnim.PlayAnim(animIndex);
		if(animIndex == 2) {
			milkAnim.SetAnimCompleteDelegate( this.CallFinishMixing);
		}
	}

	// call back function to finish the mixing process
	void CallFinishMixing( SpriteRoot sprite ){

		// stop mixing process
		mixButton.disableButton();

		milkShakeProjectBehavior.FinishMixing();
	}

	// record the time
	float GetCurrentTime(){
		return Time.time;
	}
}
