/*
 * Runs the whole scramble-egg mini game as a state machine in LateUpdate. It enables the whisking
 * stage under its camera and waits until the whisk object is gone. It then switches to the cooking
 * stage and its camera and polls that stage for completion. When cooking is done, it schedules the
 * move to the eating scene three seconds later and then idles.
 */
using UnityEngine;

public class ScrambleEggManager : MonoBehaviour {

	/// <summary>
	/// Starts at StartWhiskGame, the first enum value.
	/// </summary>
	private ScrambleEggState state;
	public GameObject whiskCamera;
	public GameObject cookingCamera;
	
	private EggsBehaviour eggs;
	private FryingEggBehaviour fryingEggGame;
	
	// Use this for initialization
	void Start () {
		eggs = (EggsBehaviour)FindObjectOfType(typeof(EggsBehaviour));
		fryingEggGame = (FryingEggBehaviour)FindObjectOfType(typeof(FryingEggBehaviour));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private enum ScrambleEggState {
		StartWhiskGame,
		PlayWhiskGame,
		StartCookingGame,
		PlayCookingGame,
		CompletedState,
		WaitBeforeNext
	}
	
	void LateUpdate () {
		switch(state){
		case ScrambleEggState.StartWhiskGame:
			eggs.enabled = true;
			turnOnWhiskCamera();
			setGameState(ScrambleEggState.PlayWhiskGame);
			break;
		case ScrambleEggState.PlayWhiskGame:
			if(eggs.assertIfWhiskIsNull())
			{
				setGameState(ScrambleEggState.StartCookingGame);
			}
			break;
		case ScrambleEggState.StartCookingGame:
			eggs.enabled = false;
			fryingEggGame.enabled = true;
			turnOnCookingCamera();
			setGameState(ScrambleEggState.PlayCookingGame);
			break;
		case ScrambleEggState.PlayCookingGame:	
			if(fryingEggGame.IsGameCompleted())
			{
				setGameState(ScrambleEggState.CompletedState);
			}
			
			break;
		case ScrambleEggState.CompletedState:
			// Setting WaitBeforeNext in the same step stops Invoke from being scheduled again.
			// That state has no case, so the switch does nothing from then on.
			Invoke("GoToEndSequence", 3.0f);
			setGameState(ScrambleEggState.WaitBeforeNext);
			break;
		}
	}
	
	private void GoToEndSequence()
	{
		DataPersistence.getInstance().miniGameUpdate(true);
		LoadingScreenBehaviour.nextScene = "miniGame15Eating";
		Application.LoadLevelAdditive("loading");
	}
	
	private void setGameState(ScrambleEggState gameState){
		Debug.Log ("CurrentGame State: " + gameState.ToString());
		state = gameState;
	}
	
	private void turnOnWhiskCamera()
	{
		setCamera(whiskCamera, true);
		setCamera(cookingCamera, false);
	}
	
	private void turnOnCookingCamera()
	{
		setCamera(whiskCamera, false);
		setCamera(cookingCamera, true);
	}
	
	/// <summary>
	/// The camera being turned on also gets its AudioListener enabled and is passed to
	/// UnityInputDetectorBehaviour; the other camera's listener is turned off.
	/// </summary>
	private void setCamera(GameObject cameraObject, bool cameraEnabled)
	{
		cameraObject.camera.enabled = cameraEnabled;
		cameraObject.GetComponent<AudioListener>().enabled = cameraEnabled;
		if(cameraEnabled)
		{
			UnityInputDetectorBehaviour.setCamera(cameraObject.camera);
		}
	}
}
