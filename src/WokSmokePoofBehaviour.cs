using UnityEngine;

public class WokSmokePoofBehaviour : MonoBehaviour {

	SoundBehavior soundBehavior;
	
	// Use this for initialization
	void Start () {		
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));				
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// The sound lookup is repeated if makePoof runs before Start has found it.
	/// </summary>
	public void makePoof(){
		if (soundBehavior == null) {
			soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));		
		}
		soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S035EGGSWITHSMOKE);
		// Emits a one-off burst of 25 particles on top of any continuous emission.
		particleEmitter.Emit(25);
	}
}
