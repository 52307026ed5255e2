using UnityEngine;

public class MilkBehavior : MonoBehaviour {

	public	PackedSprite milkAnim;

	// button behaviour
	private buttonBehavior ButtonBehavior;

	//completed effect behaviour
	private CompletedEffectBehaviour completedEffectBehaviour;

	//milkshake project behaviour
	private MilkShakeProjectBehavior milkShakeBehavior;
	
	// Use this for initialization
	void Start () {
		milkAnim = gameObject.GetComponentInChildren<PackedSprite>();
		completedEffectBehaviour = (CompletedEffectBehaviour)FindObjectOfType(typeof(CompletedEffectBehaviour));
		ButtonBehavior = (buttonBehavior)FindObjectOfType(typeof(buttonBehavior));
		milkShakeBehavior = (MilkShakeProjectBehavior)FindObjectOfType(typeof(MilkShakeProjectBehavior));
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Only index 2 registers the callback, so finishing the mix follows only that animation.
	/// </summary>
	public void PlayMilkAnim(int AnimIndex){
		
		milkAnim.PlayAnim(AnimIndex);
		if(AnimIndex == 2) {
			milkAnim.SetAnimCompleteDelegate( this.CallFinishMixing);
		}
	}

	// call back function to finish the mixing process
	void CallFinishMixing( SpriteRoot sprite ){

		// stop mixing process
		ButtonBehavior.disableButton();

		milkShakeBehavior.FinishMixing();
	}

	// record the time
	float GetCurrentTime(){
		float CurrentTime = Time.time;

		return CurrentTime;
	}
}
