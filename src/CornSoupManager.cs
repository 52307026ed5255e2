/*
 * Runs the corn soup sequence as a state machine checked in LateUpdate: onion chopping, corn
 * peeling, onion frying, then the soup pot. When a stage's manager reports completion, the state
 * goes to Waiting and the switch method runs a second later. That method enables the next manager,
 * swaps cameras and sets the new state. After the pot, the completion effect plays in front of the
 * soup camera and the scene changes three seconds later.
 */
using UnityEngine;

public class CornSoupManager : MonoBehaviour
{
	/// <summary>
	/// Starts at ChopOnion, the first enum member, because Start never sets it.
	/// </summary>
	CornSoupState state;
	
	CompletedEffectBehaviour completedEffect;
	
	SoundBehavior soundBehavior;

	CuttingOnionManager cuttingOnionManager;
	PeelingCornManager peelingCornManager;
	FryingOnionManager fryingOnionManager;
	SoupPotManager soupPotManager;
	
	public Camera cuttingOnionCamera;
	public Camera peelingCornCamera;
	public Camera fryingOnionCamera;
	public Camera soupPotCamera;
		
	enum CornSoupState{
		ChopOnion,
		PeelCorn,
		FryingOnion,
		CookingSoup,
		Completed,
		Waiting
	}
	
	// Use this for initialization
	void Start ()
	{
		cuttingOnionManager = (CuttingOnionManager) FindObjectOfType(typeof(CuttingOnionManager));
		peelingCornManager = (PeelingCornManager) FindObjectOfType(typeof(PeelingCornManager));
		fryingOnionManager = (FryingOnionManager) FindObjectOfType(typeof(FryingOnionManager));
		soupPotManager = (SoupPotManager) FindObjectOfType(typeof(SoupPotManager));
		
		completedEffect = (CompletedEffectBehaviour) FindObjectOfType(typeof(CompletedEffectBehaviour));
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void LateUpdate() {
		// Waiting has no case, so nothing is checked while a delayed switch or the end sequence is
		// pending; this keeps Invoke from being scheduled again every frame.
		switch(state){
			case CornSoupState.ChopOnion:
				if (cuttingOnionManager.isGameCompleted()){
					InvokeTheNextGame("SwitchToPeelingGame");
				}
			break;
			case CornSoupState.PeelCorn:
				if (peelingCornManager.IsPeelingCompleted()){
					InvokeTheNextGame("SwitchToFryingOnion");
				}
			break;
			case CornSoupState.FryingOnion:
				if (fryingOnionManager.IsGameCompleted()){
					InvokeTheNextGame("SwitchToCornSoup");
				}
			break;
			case CornSoupState.CookingSoup:
				if (soupPotManager.isGameCompleted()){
					setGameState(CornSoupState.Completed);
				}
			break;
			
			case CornSoupState.Completed:		
				// Completed lasts a single frame: it places the effect 10 units ahead of the soup
				// camera along z and moves straight to Waiting.
				completedEffect.transform.position = new Vector3(soupPotCamera.transform.position.x,
				                                                 soupPotCamera.transform.position.y,
				                                                 soupPotCamera.transform.position.z + 10.0f);
				
				completedEffect.startEffect();
				Invoke("GoToEndSequence", 3);
				setGameState(CornSoupState.Waiting);
			break;			
		}
	}
	
	void setGameState(CornSoupState gameState){
		Debug.Log("CurrentGame State: " + gameState.ToString());
		
		state = gameState;		
	}
	
	/// <summary>
	/// Only an enabled camera is handed to the input detector, so touches are resolved through the
	/// active stage's camera.
	/// </summary>
	void SetCamera(Camera camera, bool isCameraEnabled) {
		camera.enabled = isCameraEnabled;
		
		if (isCameraEnabled)
		{
			UnityInputDetectorBehaviour.setCamera(camera);
		}
	}
	
	void InvokeTheNextGame(string functionName) {
		Invoke(functionName, 1.0f);
		setGameState(CornSoupState.Waiting);
	}
	
	void TurnOnPeelingCamera() {
		SetCamera(cuttingOnionCamera, false);
		SetCamera(peelingCornCamera, true);
	}
	
	void TurnOnFryingOnionCamera() {
		SetCamera(peelingCornCamera, false);
		SetCamera(fryingOnionCamera, true);
	}
	
	void TurnOnSoupPotCamera() {
		SetCamera(fryingOnionCamera, false);
		SetCamera(soupPotCamera, true);
	}
		
	void SwitchToPeelingGame(){
		cuttingOnionCamera.enabled = false;
		
		peelingCornManager.enabled = true;
		setGameState(CornSoupState.PeelCorn);
		
		// Landscape autorotation stays off for peeling and frying and is turned back on for the
		// soup pot.
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		
		TurnOnPeelingCamera();
	}
	
	void SwitchToFryingOnion() {
		peelingCornManager.enabled = false;
		fryingOnionManager.enabled = true;
		setGameState(CornSoupState.FryingOnion);

		TurnOnFryingOnionCamera();
	}
	
	void SwitchToCornSoup(){
		
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		
		fryingOnionManager.enabled = false;
		soupPotManager.enabled = true;
		setGameState(CornSoupState.CookingSoup);
		
		TurnOnSoupPotCamera();				
	}
	
	void GoToEndSequence() {
		// Records the mini-game as done, then loads the loading scene additively with
		// miniGame15Eating as its target.
		DataPersistence.getInstance().miniGameUpdate(true);
		
		LoadingScreenBehaviour.nextScene = "miniGame15Eating";
        Application.LoadLevelAdditive("loading");
         
	}
}
