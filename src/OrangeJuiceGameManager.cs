/*
 * Runs the orange juice mini game, starting in CuttingOrange, the enum's default value. It polls
 * the cutting stage until that stage is done, then switches to the squeeze camera and enables
 * squeezing. When squeezing completes, it plays the effect and loads the next scene three seconds
 * later.
 */
using UnityEngine;

public class OrangeJuiceGameManager : MonoBehaviour {

	private enum OrangeGameStates {CuttingOrange, SqueezingOrange, Finished, WaitingForLoad};
	
	public GameObject cuttingCamera;
	public GameObject squeezeCamera;
	
	private OrangeCuttingBehaviour cuttingBehaviour;
	private OrangeSqueezeBehaviour squeezeBehaviour;
	private OrangeGameStates state;
	public CompletedEffectBehaviour completedEffect;
	
	// Use this for initialization
	void Start () {
		cuttingBehaviour = (OrangeCuttingBehaviour)FindObjectOfType(typeof(OrangeCuttingBehaviour));
		squeezeBehaviour = (OrangeSqueezeBehaviour)FindObjectOfType(typeof(OrangeSqueezeBehaviour));
	}
	
	// Update is called once per frame
	void Update () {
		switch(state) {
			case OrangeGameStates.CuttingOrange:
				if(cuttingBehaviour.IsCompleted) {
					turnOnSqueezeCamera();
					setGameState(OrangeGameStates.SqueezingOrange);
				}
				break;
			case OrangeGameStates.SqueezingOrange:
				if(squeezeBehaviour.IsCompleted) {
					completedEffect.startEffect();
					setGameState(OrangeGameStates.Finished);
				}
				break;
			case OrangeGameStates.Finished:
				// Finished moves straight to WaitingForLoad, so this Invoke is scheduled only
				// once.
				Invoke("GoToEndSequence", 3);
				setGameState(OrangeGameStates.WaitingForLoad);
				break;
			case OrangeGameStates.WaitingForLoad:
				break;
		}
	}

	void GoToEndSequence() {
		DataPersistence.getInstance ().miniGameUpdate (true);
		LoadingScreenBehaviour.nextScene = "miniGame15Eating";
		// The next scene name is stored in LoadingScreenBehaviour's static nextScene before the
		// loading scene is added alongside this one.
		Application.LoadLevelAdditive("loading");
	}
	
	void setGameState(OrangeGameStates gameState) {
		Debug.Log("CurrentGame State: " + gameState);
		state = gameState;
	}
	
	void turnOnSqueezeCamera() {
		setCamera(squeezeCamera, true);
		setCamera(cuttingCamera, false);
		squeezeBehaviour.enabled = true;
	}
	
	void setCamera(GameObject cameraObject, bool cameraEnabled) {
		cameraObject.camera.enabled = cameraEnabled;
		cameraObject.GetComponent<AudioListener>().enabled = cameraEnabled;
		if(cameraEnabled) {
			// Input detection is pointed at the camera that was just turned on, so touches are
			// read through the view the player sees.
			UnityInputDetectorBehaviour.setCamera(cameraObject.camera);	
		} 
	}
}
