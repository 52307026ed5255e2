/*
 * Runs the yogurt mini game as a state machine advanced in LateUpdate. The panda hand brings the
 * bottle, and pouring fills the mixer; the bottle is destroyed once the mixer has yogurt. The
 * shelf then brings the plates of fruit, and a full mixer is closed after recording which fruit
 * went in. Closing enables the mixer button, and once mixing starts and finishes, the completion
 * effect plays. Three seconds later the fruit type is stored, the mini game is recorded and the
 * loading scene is loaded additively.
 */
using UnityEngine;

public class YogurtMiniGameBehaviour : MonoBehaviour {

    private SoundBehavior soundBehavior;
	private enum YogurtGameState{BringYogurt = 0, AddYogurt = 1, YogurtAdded = 2,
        BringFruits = 3, AddFruits = 4, 
        CloseMixer = 5, StartMixing = 6, MixingFinished = 7, CompletedState = 8};
	private YogurtGameState state;
    private CompletedEffectBehaviour completedEffect;
    private ShelfBehaviour shelf;
    private PlateBehaviour[] plates;
    private PandaHandBehaviour pandaHand;
    private MixerBehaviour mixer;
    private MixerButtonBehaviour mixerButton;
    private YogurtBottleBehaviour yogurtBottle;
    private YogurtFruitBehaviour.YogurtFruitType fruitType;

	// Use this for initialization
	void Start () 
    {  
        this.soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
        this.completedEffect = this.GetComponentInChildren<CompletedEffectBehaviour>();
        this.shelf = this.GetComponentInChildren<ShelfBehaviour>();
        this.plates = this.GetComponentsInChildren<PlateBehaviour>();
        this.pandaHand = this.GetComponentInChildren<PandaHandBehaviour>();
        this.mixer = this.GetComponentInChildren<MixerBehaviour>();
        this.mixerButton = this.GetComponentInChildren<MixerButtonBehaviour>();
        this.yogurtBottle = this.GetComponentInChildren<YogurtBottleBehaviour>();

        YogurtFruitBehaviour[] yogurtFruits = this.GetComponentsInChildren<YogurtFruitBehaviour>();
        foreach(YogurtFruitBehaviour yogurtFruit in yogurtFruits)
        {
            // putOnPlate turns physics off as well, so a fruit with no matching plate still ends
            // up with physics off but stays unplaced.
            yogurtFruit.setPhysicsEnabled(false);
            this.putOnPlate(yogurtFruit);
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    void LateUpdate()
    {
        // BringYogurt and BringFruits act for one frame and then advance, so their actions run
        // once; every other state polls the mixer or the bottle each frame until its condition
        // holds.
        if(this.state == YogurtGameState.BringYogurt)
        {
            // Animate panda hand with the yogurt bottle
            this.bringYogurtBottle();
            this.state = YogurtGameState.AddYogurt;
        }
        else if(this.state == YogurtGameState.AddYogurt)
        {
            // Add yogurt into mixer
            if(this.yogurtBottle.getIsInPourPosition())
            {
                this.mixer.fillWithYogurt();
                this.state = YogurtGameState.YogurtAdded;
            }
        }
        else if(this.state == YogurtGameState.YogurtAdded)
        {
            // Destroy yogurt bottle
            if(this.mixer.getHasYogurt())
            {
                Destroy(this.yogurtBottle.gameObject);
                this.state = YogurtGameState.BringFruits;
            }
        }
        else if(this.state == YogurtGameState.BringFruits)
        {
            // Animation for shelf arriving presenting the plates
            this.shelf.moveIn();
            this.state = YogurtGameState.AddFruits;
        }
        else if(this.state == YogurtGameState.AddFruits)
        {
            // The panda will close the lid once the mixer is full        
            if(this.mixer.getIsFull())
            {
                this.state = YogurtGameState.CloseMixer;
                // The fruit type is read while the fruit is in the mixer, so goToEndSequence can
                // pass it to the next scene.
                this.CheckWhatFruitIsInTheMixer();
                this.mixer.closeMixer();
            }
        }
        else if(this.state == YogurtGameState.CloseMixer)
        {
            if(this.mixer.isMixerClosed()) 
            {
                this.mixerButton.activateButton(true);
                this.state = YogurtGameState.StartMixing;
            }

        }
        else if(this.state == YogurtGameState.StartMixing)
        {
            if(this.mixer.getIsStarted())
            {
                this.state = YogurtGameState.MixingFinished;
            }
        }
        else if(this.state == YogurtGameState.MixingFinished)
        {
            if(this.mixer.getIsMixingFinished())
            {
                this.soundBehavior.stopClip();
                this.completedEffect.startEffect();
                this.mixerButton.activateButton(false);
                this.state = YogurtGameState.CompletedState;
                // Show success state
                this.Invoke("goToEndSequence", 3.0f);
            }
        }
        else if(this.state == YogurtGameState.CompletedState)
        {
        }
    }

    private void goToEndSequence()
    {
        DataStore.GetInstance().fruitType = this.fruitType;
        DataPersistence.getInstance().miniGameUpdate(true);
        LoadingScreenBehaviour.nextScene = "miniGame15Eating";
        Application.LoadLevelAdditive("loading");
    }

    private void putOnPlate(YogurtFruitBehaviour yogurtFruit)
    {
        foreach(PlateBehaviour plate in this.plates)
        {
            // The first plate with a matching id takes the fruit; any later matches are ignored.
            if(plate.plateId == yogurtFruit.fruitId)
            {
                yogurtFruit.setPhysicsEnabled(false);
                plate.putOnPlate(yogurtFruit.gameObject);
                break;
            }
       }
    }

    private void bringYogurtBottle()
    {
        this.pandaHand.enabled = true;
        this.pandaHand.showHand();
    }

    private void CheckWhatFruitIsInTheMixer()
    {
        // Takes the first MixerFruitsBehaviour under the mixer and the first YogurtFruitBehaviour
        // under that, so when several fruits are present only one decides the type.
        GameObject fruitObject = mixer.GetComponentInChildren<MixerFruitsBehaviour>().gameObject;
        this.fruitType = fruitObject.GetComponentInChildren<YogurtFruitBehaviour>().fruitType;
    }
}
