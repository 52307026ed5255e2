/*
 * Steps the wok mini-game through a fixed order in LateUpdate: oil, ingredients, frying shovel,
 * soy sauce, then completion. Each Bring state shows a panda hand or moves the shelf in, then
 * advances after one frame. Each Put or Fry state waits until its item has been destroyed, which
 * the checks detect through Unity's null comparison. At Start, each fried food is placed on the
 * plate with the matching id, and finishing stops the frying sound and shows the star effect half
 * a second later.
 */
using UnityEngine;

public class WokMiniGameBehaviour : MonoBehaviour
{
	SoundBehavior soundBehavior;
	
	/// <summary>
	/// Starts at BringOil, the first enum member.
	/// </summary>
	WokMiniGameState state;
	
	public GameObject pandaHandOil;	
	public GameObject pandaHandSoySauce;
	public GameObject pandaHandFryingShovel;
	
	OilBottleBehaviour oilBottle;
	SoySauceBehaviour soySauceBottle;
	FryingShovelBehaviour fryingShovel;
	ShelfBehaviour shelf;
	PlateBehaviour[] plates;
	
	CompletedEffectBehaviour completedEffect;
	WokBehaviour wokBehaviour;
	
	enum WokMiniGameState{
		BringOil,
		PutOil,
		BringIngredients,
		PutIngredients,
		BringFryingShovel,
		FryIngredients,
		BringSoySauce,
		PutSoySauce,
		CompletedState
	}
	
	// Use this for initialization
	void Start ()
	{
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
		
		completedEffect = GetComponentInChildren<CompletedEffectBehaviour>();
		
		shelf = (ShelfBehaviour) FindObjectOfType(typeof(ShelfBehaviour));
		
		plates = (PlateBehaviour[]) FindObjectsOfType(typeof(PlateBehaviour));
		
		oilBottle= (OilBottleBehaviour) FindObjectOfType(typeof(OilBottleBehaviour));
		soySauceBottle = (SoySauceBehaviour) FindObjectOfType(typeof(SoySauceBehaviour));
		fryingShovel = (FryingShovelBehaviour) FindObjectOfType(typeof(FryingShovelBehaviour));
		
		wokBehaviour = (WokBehaviour) FindObjectOfType(typeof(WokBehaviour));
		
		FriedFoodBehaviour[] foods = (FriedFoodBehaviour[]) FindObjectsOfType(typeof(FriedFoodBehaviour));
		
		foreach (FriedFoodBehaviour food in foods){	
			putOnPlate(food);
		}				
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}	
		
	void LateUpdate(){
		if (state == WokMiniGameState.BringOil){
			bringOil();			
			setGameState(WokMiniGameState.PutOil);
		}
		else if (state == WokMiniGameState.PutOil) {			
			if (assertOilAdded()){				
				wokBehaviour.playWokFrying();				
				setGameState(WokMiniGameState.BringIngredients);
			} 
		} else if (state == WokMiniGameState.BringIngredients) {
			shelf.moveIn();
			setGameState(WokMiniGameState.PutIngredients);
		} else if (state == WokMiniGameState.PutIngredients) {
			if (assertFoodAdded()){
				shelf.moveOut();
				setGameState (WokMiniGameState.BringFryingShovel);
			}				
		} else if (state == WokMiniGameState.BringFryingShovel) {
			bringFryingShovel();
			setGameState(WokMiniGameState.FryIngredients);			
		} else if (state == WokMiniGameState.FryIngredients) {
			if (assertFryingShovelUsed()){
				setGameState (WokMiniGameState.BringSoySauce);
			}
		} else if (state == WokMiniGameState.BringSoySauce) {
			bringSoySauce();
			setGameState(WokMiniGameState.PutSoySauce);
		
		} else if (state == WokMiniGameState.PutSoySauce) {
			if (assertSoySauceAdded()){
				wokBehaviour.stopWokFrying();
				Invoke ("delayToShowStar", 0.5f);
				setGameState (WokMiniGameState.CompletedState);
			}				
		} else if (state == WokMiniGameState.CompletedState) {			
			
		}
		
	}	
	
	/// <summary>
	/// Once reached, this stays true, because no state leaves CompletedState.
	/// </summary>
	public bool isGameCompleted(){
		bool completed = false;
		if (state == WokMiniGameState.CompletedState){
			completed = true;
		}
		
		return completed;
	}
	
	void bringOil(){
		PandaHandBehaviour pandaHand = pandaHandOil.GetComponent<PandaHandBehaviour>();
		pandaHand.enabled = true;
		
		pandaHand.showHand();
	}
	
	void bringSoySauce(){
		PandaHandBehaviour pandaHand = pandaHandSoySauce.GetComponent<PandaHandBehaviour>();
		pandaHand.enabled = true;
		
		pandaHand.showHand();		
	}
	
	void bringFryingShovel(){
		PandaHandBehaviour pandaHand = pandaHandFryingShovel.GetComponent<PandaHandBehaviour>();
		pandaHand.enabled = true;
		
		pandaHand.showHand();		
	}

	void setGameState(WokMiniGameState gameState){
		state = gameState;		
	}	
	
	bool assertOilAdded(){
		return assertObjectIsNull(oilBottle);
	}
	
	bool assertSoySauceAdded(){
		return assertObjectIsNull(soySauceBottle);
	}
	
	bool assertFoodAdded(){
		bool isFoodPut = true;

		// Food counts as added once every plate found at Start has been destroyed; an empty plate
		// array counts as done at once.
		foreach(PlateBehaviour plate in plates){
			if (plate != null){
				isFoodPut = false;
				break;
			}
		}
		
		return isFoodPut;		
	}	

	bool assertFryingShovelUsed(){
		return assertObjectIsNull(fryingShovel);
	}
	
	/// <summary>
	/// A UnityEngine.Object also compares equal to null after it has been destroyed, which lets
	/// each step detect that its item was used up.
	/// </summary>
	bool assertObjectIsNull(Object nullObject){
		bool isNull = false;
		
		if (nullObject == null){
			isNull = true;
		}
		
		return isNull;
	}
	
	void putOnPlate(FriedFoodBehaviour friedFood){		
		foreach(PlateBehaviour plate in plates){
			// Takes the first plate whose id matches and disables the food's collider; food with
			// no matching plate stays where it is.
			if (plate.plateId == friedFood.foodId) {
				friedFood.collider.enabled = false;	
				plate.putOnPlate(friedFood.gameObject);				
				break;	
			}
		}	
	}
	
	void delayToShowStar(){
		this.completedEffect.startEffect();
	}
}
