/*
 * Runs the two-stage cooking scene: first the chop mini-game, then the wok mini-game, then a
 * handoff to the eating scene through the loading scene. LateUpdate steps a small state machine
 * once per frame. It enables each mini-game component and its camera, and polls isGameCompleted.
 * Delays go through Invoke by method name: switchToWok after 3 seconds and goToEndSequence after
 * 3.5. During each delay the state sits in WaitBeforeNext, so nothing is scheduled twice.
 */
using UnityEngine;

public class ChopWokGameManager : MonoBehaviour
{
	SoundBehavior soundBehavior;
	/// <summary>
	/// Starts at StartChopGame so the first LateUpdate turns on the chop game; WaitBeforeNext has
	/// no branch of its own and is left only through switchToWok.
	/// </summary>
	ChopWokGameManagerState state = ChopWokGameManagerState.StartChopGame;
	enum ChopWokGameManagerState
	{
		StartChopGame,PlayChopGame,
		StartWokGame,PlayWokGame,
		CompletedState,WaitBeforeNext
	};
	
	public GameObject chopCamera;
	public GameObject wokCamera;
	ChopMiniGameBehaviour chopMiniGame;
	WokMiniGameBehaviour wokMiniGame;
	
	// Use this for initialization
	void Start ()
	{
		soundBehavior = (SoundBehavior)FindObjectOfType (typeof(SoundBehavior));
		
		chopMiniGame = (ChopMiniGameBehaviour)FindObjectOfType (typeof(ChopMiniGameBehaviour));
		wokMiniGame = (WokMiniGameBehaviour)FindObjectOfType (typeof(WokMiniGameBehaviour));
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void LateUpdate ()
	{
		if (state == ChopWokGameManagerState.StartChopGame) {
			// enable chop game
			chopMiniGame.enabled = true;
			turnOnChopCamera ();
			state = ChopWokGameManagerState.PlayChopGame;
		} else if (state == ChopWokGameManagerState.PlayChopGame) {
			if (chopMiniGame.isGameCompleted ()) {
				// Moving to WaitBeforeNext in the same frame keeps the following frames from
				// queuing more Invoke calls.
				Invoke ("switchToWok", 3);
				state = ChopWokGameManagerState.WaitBeforeNext;
			}
		} else if (state == ChopWokGameManagerState.StartWokGame) {
			// enable wok game
			chopMiniGame.enabled = false;
			wokMiniGame.enabled = true;
			turnOnWokCamera ();
			state = ChopWokGameManagerState.PlayWokGame;
		} else if (state == ChopWokGameManagerState.PlayWokGame) {
			if (wokMiniGame.isGameCompleted ()) {
				state = ChopWokGameManagerState.CompletedState;
			}
		} else if (state == ChopWokGameManagerState.CompletedState) {
			Invoke ("goToEndSequence", 3.5f);
			state = ChopWokGameManagerState.WaitBeforeNext;
		}
	}

	void switchToWok ()
	{
		soundBehavior.playOneShotByType (SoundBehavior.SoundEnum.S013IRONPUTON);
		
		state = ChopWokGameManagerState.StartWokGame;
	}

	void goToEndSequence ()
	{
		DataPersistence.getInstance ().miniGameUpdate (true);
		
		LoadingScreenBehaviour.nextScene = "miniGame15Eating";
		Application.LoadLevelAdditive ("loading");
	}

	void turnOnChopCamera ()
	{
		setCamera (chopCamera, true);
		setCamera (wokCamera, false);
	}

	void turnOnWokCamera ()
	{
		setCamera (chopCamera, false);
		setCamera (wokCamera, true);
	}

	void setCamera (GameObject cameraObject, bool cameraEnabled)
	{
		// Only one camera keeps an enabled AudioListener, and the enabled camera is also handed to
		// the touch detector.
		cameraObject.camera.enabled = cameraEnabled;
		cameraObject.GetComponent<AudioListener> ().enabled = cameraEnabled;
		
		if (cameraEnabled) {
			UnityInputDetectorBehaviour.setCamera (cameraObject.camera);
		}
	}
}
