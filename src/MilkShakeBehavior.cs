/*
 * Sets up the mixing stage of the milkshake minigame. It starts with the mixing camera active and
 * shows the panda hands. It also offers calls that slide the shelves in and close the mixer lid
 * after a delay, after which the mix button blinks.
 */
using UnityEngine;

public class MilkShakeBehavior : MonoBehaviour {
	MilkPlateBehavior[] milkPlateBehaviors;
	LidBehavior lidBehavior;
	buttonBehavior mixButton;
	PandaHandBehaviour[] pandaHandBehaviours;
	
	SoundBehavior soundBehavior;
	SoundBehavior.SoundEnum soundType;

	public Camera MixingCamera,MilkShakeCamera;
	
	void Start () {
		//For Camera
		SetCamera(MixingCamera, true);
		SetCamera(MilkShakeCamera, false);
		
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
		milkPlateBehaviors = (MilkPlateBehavior[]) FindObjectsOfType(typeof(MilkPlateBehavior));
		lidBehavior = (LidBehavior) FindObjectOfType(typeof(LidBehavior));
		mixButton = (buttonBehavior) FindObjectOfType(typeof(buttonBehavior));
		showPandaHand();
	}

	void Update () {
	
	}
	public void ShowShelf(){
		soundBehavior.playClipByType(SoundBehavior.SoundEnum.S003WOODSLIDEIN);
		ShelfBehaviour[] shelves = (ShelfBehaviour[]) FindObjectsOfType(typeof(ShelfBehaviour));
		foreach(ShelfBehaviour shelf in shelves){
			shelf.moveIn();
		}
	}
	
	public void CloseLid(){
		// DelayCloseLid runs 2 seconds later; each call to CloseLid schedules another run.
		Invoke("DelayCloseLid",2.0f);
	}
	
	void DelayCloseLid(){
		//Play SoundClip
		soundBehavior.playClipByType(SoundBehavior.SoundEnum.S025CLOSEMIXERLID);
		lidBehavior.CloseLid();
		StartButtonBlink();
	}
	
	void StartButtonBlink(){
		mixButton.StartButtonBlink();
	}
	
	
	public void SetCamera(Camera camera, bool isCameraEnabled){
		camera.enabled = isCameraEnabled;
		// The camera's AudioListener is toggled with it so only the active camera listens; this
		// requires a listener in the camera's children.
		camera.gameObject.GetComponentInChildren<AudioListener>().enabled = isCameraEnabled;
		
		if(isCameraEnabled){
			// Only an enabled camera is handed to the input detector, so the last camera enabled
			// decides how touches map.
			UnityInputDetectorBehaviour.setCamera(camera);
		}
	}
	
	void showPandaHand(){
		pandaHandBehaviours = (PandaHandBehaviour[]) FindObjectsOfType(typeof(PandaHandBehaviour));
		foreach(PandaHandBehaviour hand in pandaHandBehaviours){
			hand.showHand();	
		}
	}
}
