/*
 * Runs the chopping minigame as a sequence in LateUpdate: spawn a carrot, then a mushroom, then an
 * onion from the prefab fields, bring the hand and knife to that food's HandPoint and KnifePoint,
 * and wait until the food object is destroyed before moving on. The onion first waits for its
 * OnionCutBehaviour to report ready before the hand and knife come in. The state starts at
 * BringCarrot, the enum's default, and ends at CompletedState, which starts the completed effect
 * and is what isGameCompleted reports.
 */
using UnityEngine;

public class ChopMiniGameBehaviour : MonoBehaviour {
    
    private enum ChopMiniGameState {BringCarrot, ChopCarrot, BringMushroom, ChopMushroom, BringOnion, CutOnion, ChopOnion, CompletedState};
	private SoundBehavior soundBehavior;
    private ChopMiniGameState state;
	private ChopKnifeBehaviour knife;
	private ChopHandBehaviour hand;
    private Vector3 knifeStartPosition;
    private Vector3 handStartPosition;

    public GameObject mushroom;
    public GameObject carrot;
    public GameObject onion;

    private CompletedEffectBehaviour completedEffect;

	void Start () {
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
		completedEffect = GetComponentInChildren<CompletedEffectBehaviour>();
		knife = (ChopKnifeBehaviour) FindObjectOfType(typeof(ChopKnifeBehaviour));
		hand = (ChopHandBehaviour) FindObjectOfType(typeof(ChopHandBehaviour));
		// Start positions are kept so hideHandAndKnife can send both back.
		knifeStartPosition = knife.transform.position;
		handStartPosition=hand.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void LateUpdate() {	
		
		if (state == ChopMiniGameState.BringCarrot) {
            // The prefab field is overwritten with the spawned instance, so the done check tests
            // that instance; each Bring state lasts one frame, so each food is spawned once.
            carrot = (GameObject) Instantiate(carrot);
            carrot.transform.parent = transform;
            showHandAndKnife(carrot);
			setGameState(ChopMiniGameState.ChopCarrot);
		} else if (state == ChopMiniGameState.ChopCarrot) {
			if (assertCarrotDone()) {
				hideHandAndKnife();
				setGameState(ChopMiniGameState.BringMushroom);
			}	
		} else if (state == ChopMiniGameState.BringMushroom) {
            mushroom = (GameObject) Instantiate(mushroom);
            mushroom.transform.parent = transform;
			showHandAndKnife(mushroom);
			setGameState(ChopMiniGameState.ChopMushroom);
		} else if (state == ChopMiniGameState.ChopMushroom) {
			if (assertMushroomDone()) {
				hideHandAndKnife();
				setGameState(ChopMiniGameState.BringOnion);
			}	
		} else if (state == ChopMiniGameState.BringOnion) {
            onion = (GameObject) Instantiate(onion);
            onion.transform.parent = transform;
			setGameState(ChopMiniGameState.CutOnion);
		} else if (state == ChopMiniGameState.CutOnion) {
			// The hand and knife stay away until the onion reports it is ready to chop.
			bool isReadyToChop = onion.GetComponent<OnionCutBehaviour>().getIsReadyToChop();
			if (isReadyToChop) {
                showHandAndKnife(onion);
                setGameState(ChopMiniGameState.ChopOnion);
            }
		} else if (state == ChopMiniGameState.ChopOnion) {
			if (assertOnionDone()) {
                hideHandAndKnife();
                completedEffect.startEffect();
                setGameState(ChopMiniGameState.CompletedState);
            }
		} else if (state == ChopMiniGameState.CompletedState) {
			//All Done
		}
	}
	
	public bool isGameCompleted() {
		bool isGameDone = false;
		if (state == ChopMiniGameState.CompletedState) {
			isGameDone = true;
		}		
		return isGameDone;
	}
	
	private void showHandAndKnife(GameObject currentFood) {
        Vector3 handPosition = currentFood.transform.FindChild("HandPoint").position;
		Vector3 knifePosition = currentFood.transform.FindChild("KnifePoint").position;
		hand.moveToPosition(handPosition);
	 	knife.moveIn(knifePosition);
	 	// Called after moveIn, so the collider is off until that tween completes.
	 	knife.restart();
    }
	
	private void hideHandAndKnife() {
		hand.moveToPosition(handStartPosition);
	 	knife.disableAndMoveOut(knifeStartPosition);
	}
	
	private void setGameState(ChopMiniGameState gameState) {
        state = gameState;
	}
	
	private bool assertCarrotDone() {
		return assertObjectIsNull(carrot);
	}
	
	private bool assertMushroomDone() {
		return assertObjectIsNull(mushroom);
	}
	
	private bool assertOnionDone() {
		return assertObjectIsNull(onion);
	}
	
    private bool assertObjectIsNull(UnityEngine.Object nullObject) {
        bool isNull = false;
        // Unity's == treats a destroyed object as null, so this becomes true once the food has
        // been destroyed.
        if (nullObject == null) {
        	isNull=true;
        }
        return isNull;
    }
}
