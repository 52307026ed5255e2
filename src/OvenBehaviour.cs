/*
 * Runs the oven mini-game as a state machine stepped in LateUpdate and driven by the seconds left
 * on OvenCounterBehaviour. turnOvenOn moves it to TurnedOn. Later states advance as the counter
 * reaches 4, 2 and 0, and each step changes the food sprite, sounds, heat visuals or button glow.
 * When cooking is done it shows a completion effect and then loads the eating scene through the
 * loading screen.
 */
using UnityEngine;

public class OvenBehaviour : MonoBehaviour {

	private SoundBehavior soundBehavior;
	
	private OvenState state;

	private CompletedEffectBehaviour completedEffect;
	private OvenFoodBehaviour ovenFood;
	private OvenCounterBehaviour ovenCounter;
	private OvenButtonBehaviour ovenButton;	
	private Transform ovenDoor;
	private Transform ovenInterior;

	/// <summary>
	/// Read only in Start, so it must be set before Start runs; OvenSceneManager.showOven sets it
	/// before enabling this component.
	/// </summary>
	public OvenFood ovenFoodType =  OvenFood.Pizza;

	public enum OvenFood {
		ApplePie,
		Pizza
	}

	private enum OvenState {
		TurnedOff,
		TurnedOn,
		JustStarted,
		Cooking,
		AlmostDone,
		Done
	}

	// Use this for initialization
	void Start () {
		completedEffect = GetComponentInChildren<CompletedEffectBehaviour>();
		ovenFood = (OvenFoodBehaviour)FindObjectOfType(typeof(OvenFoodBehaviour));
		ovenCounter = (OvenCounterBehaviour)FindObjectOfType(typeof(OvenCounterBehaviour));
		ovenButton = (OvenButtonBehaviour) FindObjectOfType(typeof(OvenButtonBehaviour));
		ovenDoor = transform.FindChild("OvenDoor");
		ovenInterior = transform.FindChild("OvenInterior");

		setHeatVisible(false);
		setOvenFood(ovenFoodType);
		
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void LateUpdate() {
		if(state == OvenState.TurnedOff){
		}else if(state == OvenState.TurnedOn){
			ovenCounter.startCounter();
			ovenButton.setButtonGlowing(true);
			setHeatVisible(true);
			ovenFood.setState(OvenFoodBehaviour.FoodState.NotCooked);
			state = OvenState.JustStarted;
		}else if(state == OvenState.JustStarted){
			// The counter starts at 6 and drops once a second after a 1 s delay, so this fires
			// about 2 s after the oven is turned on.
			if(assertOvenCounterSeconds(4)){
				// Skips the baking sound if another clip is already playing.
				if(!soundBehavior.isAudioPlaying()) {
					soundBehavior.playClipByType(SoundBehavior.SoundEnum.S007OVENBAKINGON);
				}
				ovenFood.setState(OvenFoodBehaviour.FoodState.Cooking);
				state = OvenState.Cooking;
			}
		}else if(state == OvenState.Cooking){
			if(assertOvenCounterSeconds(2)){
				ovenFood.setState(OvenFoodBehaviour.FoodState.Ready);
				state = OvenState.AlmostDone;
			}
		}else if(state == OvenState.AlmostDone){
			// The counter stops at 0, so this state is reached about 6 s after the oven is turned
			// on.
			if(assertOvenCounterSeconds(0)){
				state = OvenState.Done;
				// The star effect shows at 0.5 s, and the scene change follows at 3 s.
				Invoke("goToEndSequence", 3f);
				soundBehavior.playClipByType(SoundBehavior.SoundEnum.S008OVENDING);
				Invoke("delayShowStar", 0.5f);
			}
		}else if(state == OvenState.Done){
			// Runs every frame once done, re-applying the off state.
			setHeatVisible(false);
			ovenButton.setButtonGlowing(false);
		}
	}
	
	private void goToEndSequence(){
		DataPersistence.getInstance().miniGameUpdate(true);
		LoadingScreenBehaviour.nextScene = "miniGame15Eating";
		// nextScene is set first, and the loading scene is then added on top of this one.
		Application.LoadLevelAdditive("loading");
	}

	public void turnOvenOn(){
		state = OvenState.TurnedOn;
	}
	
	private void setOvenFood(OvenFood food){
		if(food == OvenFood.ApplePie){
			ovenFood.setApplePieVisible(true);
		}else if(food == OvenFood.Pizza){
			ovenFood.setPizzaVisible(true);
		}
	}
	
	/// <summary>
	/// Returns true once the counter is at or below the threshold; for example, a counter of 4 with
	/// a threshold of 4 gives true.
	/// </summary>
	private bool assertOvenCounterSeconds(int secondsEqualOrLess){
		bool counterReached = false;
		int counterVal = ovenCounter.getCounterState();
		if (counterVal <= secondsEqualOrLess){
			counterReached = true;
		}
		return counterReached;
	}

	private void setHeatVisible(bool visible){
		ovenInterior.renderer.enabled = visible;
		if(visible){
			ovenDoor.GetComponent<PackedSprite>().PlayAnim(0);
		}else{
			ovenDoor.GetComponent<PackedSprite>().RevertToStatic();
		}
	}

	private void delayShowStar(){
		completedEffect.startEffect();
	}
}
