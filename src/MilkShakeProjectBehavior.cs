/*
 * Tracks the milkshake minigame and moves between its stages. FinishMixing plays the completion
 * effect and, 3 seconds later, switches to the milkshake camera and shows the hands. Each cherry
 * drop reported through ShowDropStar spawns a spark and adds to a count. The sixth drop hides the
 * shelves and plays the effect, then after 3 more seconds records the minigame as done and loads
 * the eating scene through the loading screen.
 */
using UnityEngine;

public class MilkShakeProjectBehavior : MonoBehaviour {
	public GameObject spark;
	CherryBehavior[] cherryBehaviors;
	int onSpotCherryCount;
	CompletedEffectBehaviour completedEffectBehaviour;
	MilkShakeBehavior milkShakeBehavior;
	PandaHandBehaviour[] pandaHandBehaviours;
	
	SoundBehavior soundBehavior;
	
	SoundBehavior.SoundEnum soundType;

	//For Camera	
	public Camera MixingCamera,MilkShakeCamera;
	
	void Start () {
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
		cherryBehaviors = (CherryBehavior[]) FindObjectsOfType(typeof(CherryBehavior));
		completedEffectBehaviour = (CompletedEffectBehaviour) FindObjectOfType(typeof(CompletedEffectBehaviour));
		milkShakeBehavior = (MilkShakeBehavior) FindObjectOfType(typeof(MilkShakeBehavior));
	}

	void Update () {
		
	}
	
	public void ShowDropStar(int cherryId){
		// Used when no cherry has the given id, so the spark then appears at the origin; if
		// several match, the last one wins.
		Vector3 spotPosition = new Vector3(0,0,0);
		foreach(CherryBehavior behavior in cherryBehaviors){
			if(cherryId == behavior.cherryId){
				spotPosition = behavior.GetDropPosition();
			} 
		}
		Instantiate(spark,spotPosition, transform.rotation);
		IncreaseCherryCount();
		
		// Exact comparison: the sixth drop finishes the game, and later drops do not trigger it
		// again.
		if(onSpotCherryCount == 6){
			FinishMilkShake();
		}
	}

	void IncreaseCherryCount() {
		onSpotCherryCount = onSpotCherryCount+1;
	}

	void FinishMilkShake() {
		GameObject.Find("CompletedEffect").transform.position = GameObject.Find("CompleteEffectPoint").transform.position;
		HideShelf();
		completedEffectBehaviour.startEffect();
		soundBehavior.stopClip();
		soundBehavior.playClipByType(SoundBehavior.SoundEnum.S011SPARKLESTAR);
		Invoke("goToEndSequence",3.0f);
	}

	public void FinishMixing(){
		soundBehavior.stopClip();
		soundBehavior.playClipByType(SoundBehavior.SoundEnum.S011SPARKLESTAR);
		completedEffectBehaviour.startEffect();
		Invoke("StartMilkShake",3.0f);
	}
	
	void StartMilkShake(){
		milkShakeBehavior.SetCamera(MixingCamera,false);
		milkShakeBehavior.SetCamera(MilkShakeCamera,true);
		pandaHandBehaviours = (PandaHandBehaviour[]) FindObjectsOfType(typeof(PandaHandBehaviour));
		foreach(PandaHandBehaviour hand in pandaHandBehaviours){
			hand.showHand();	
		}
	}

	void HideShelf() {
		ShelfBehaviour[] shelves = (ShelfBehaviour[]) FindObjectsOfType(typeof(ShelfBehaviour));
		foreach(ShelfBehaviour shelf in shelves){
			shelf.moveOut();
		}
	}

	public void ShowShelf(){
		ShelfBehaviour[] shelves = (ShelfBehaviour[]) FindObjectsOfType(typeof(ShelfBehaviour));
		foreach(ShelfBehaviour shelf in shelves){
			shelf.moveIn();
		}
	}
	
	void goToEndSequence() {
		DataPersistence.getInstance().miniGameUpdate( true );
		// Names the scene to follow before the loading scene is added on top of the current one.
		LoadingScreenBehaviour.nextScene = "miniGame15Eating" ;
		Application.LoadLevelAdditive("loading");
	}
}
