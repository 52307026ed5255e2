/*
 * Runs the two-stage minigame, first toasting and then spreading, and loads the next scene when
 * both are done. LateUpdate steps a state machine that polls ToasterLeverBehaviour.IsCompleted and
 * then ChocolateSauceBehaviour.assertToastCovered. Each stage change is delayed 3 seconds through
 * Invoke. StartSpreadGame swaps the active camera and disables the toast-stage scripts.
 * GoToEndSequence restores normal gravity, records the result and adds the loading scene.
 */
using UnityEngine;

public class Game9ManagerScript : MonoBehaviour {

    private enum Game9State
    {
        StartToastGame = 0,
        PlayingToastGame,
        StartSpreadGame,
        PlayingSpreadGame,
        CompleteState,
        WaitBeforeNext,
    }
    
    private BreadBehaviour bread;
    private ToasterLeverBehaviour toaster;
    private ChocolateSauceBehaviour chocoSauce;
    private Game9State game9State;
    private CompletedEffectBehaviour completedEffect;   
    public Camera toastCamera;
    public Camera spreadCamera;
    private SoundBehavior soundBehavior;


    // Use this for initialization
	void Start () {
        // Gravity is raised to -150 for this scene, so bodies such as the bread fall much faster
        // than usual. GoToEndSequence sets it back to -9.81 before leaving.
        Physics.gravity = new Vector3( 0, -150, 0);
        toaster = (ToasterLeverBehaviour)GameObject.FindObjectOfType(typeof(ToasterLeverBehaviour));
        bread = (BreadBehaviour)GameObject.FindObjectOfType(typeof(BreadBehaviour));
        chocoSauce = (ChocolateSauceBehaviour)GameObject.FindObjectOfType(typeof(ChocolateSauceBehaviour));
        completedEffect = GameObject.Find("SpreadGame/CompletedEffect").GetComponent<CompletedEffectBehaviour>();
		soundBehavior = (SoundBehavior)GameObject.FindObjectOfType(typeof(SoundBehavior));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void LateUpdate()
    {
        // game9State starts at StartToastGame, the enum's zero value.
        switch (game9State)
        {
            case Game9State.StartToastGame:
            {
                game9State = Game9State.PlayingToastGame;
                break;
            }
            case Game9State.PlayingToastGame:
            {
                if (toaster.IsCompleted())
                {
                    // The state changes before the delayed call is scheduled. Because
                    // StartSpreadGame does nothing, the Invoke is not repeated while the 3-second
                    // wait runs.
                    game9State = Game9State.StartSpreadGame;
                    Invoke("StartSpreadGame", 3.0f);
                }
                
                break;
            }
            case Game9State.StartSpreadGame:
            {
                break;
            }
            case Game9State.PlayingSpreadGame:
            {
                if (chocoSauce.assertToastCovered())
                {
                    Destroy(chocoSauce.gameObject);
                    // Leaving PlayingSpreadGame in the same frame means the destroyed bottle is
                    // never queried again.
                    game9State = Game9State.CompleteState;
                    completedEffect.startEffect();
                }
                break;
            }
            case Game9State.CompleteState:
            {
                // This case runs for a single frame. WaitBeforeNext has no case, so
                // GoToEndSequence is scheduled only once.
                Invoke("GoToEndSequence", 3.0f);
                game9State = Game9State.WaitBeforeNext;
                break;
            }
        }
    }
    
    private void SetCamera(Camera camera ,bool isCameraEnabled)
    {
        camera.enabled = isCameraEnabled;
        // Only the camera being enabled is passed to the input detector. The toast camera is
        // therefore turned off first, and the spread camera is registered last.
        if (isCameraEnabled == true)
        {
            UnityInputDetectorBehaviour.setCamera(camera);
        }
    } 
    
    private void TurnOnSpreadCamera()
    {
        SetCamera( toastCamera, false);
        SetCamera( spreadCamera, true);
    }    
    
    private void StartSpreadGame()
    {
        TurnOnSpreadCamera();
        // Disabling these scripts stops their Update calls, so the bread and the lever no longer
        // react during the spread stage.
        bread.enabled = false;
        toaster.enabled = false;
        toaster.TurnOffSmoke();
        game9State = Game9State.PlayingSpreadGame;
		soundBehavior.playOneShotByType( SoundBehavior.SoundEnum.S042PLATEONTABLE );
    }

    
    private void GoToEndSequence()
    {
        Physics.gravity = new Vector3( 0, -9.81f, 0);
        DataPersistence.getInstance().miniGameUpdate(true);
        // nextScene is assigned before the loading scene is added.
        LoadingScreenBehaviour.nextScene = "miniGame15Eating";
        Application.LoadLevelAdditive("loading");
    }
    
     

}
