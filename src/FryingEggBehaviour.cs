/*
 * Steps the cooking stage through oil, then egg, then spoon, advancing in LateUpdate. Each Bring
 * state enables and shows one panda hand and moves straight on to its matching wait state. That
 * wait state holds until the matching tool's object has been destroyed. After the spoon is gone,
 * the completion effect plays and the state stays in Waiting. ScrambleEggManager polls
 * IsGameCompleted to leave this stage.
 */
using UnityEngine;

public class FryingEggBehaviour : MonoBehaviour {
	/// <summary>
	/// Defaults to BringOil, the first enum value, so the sequence starts on the first LateUpdate
	/// that runs.
	/// </summary>
	private FryingEggState state;
	public GameObject pandaHandOil;
	public GameObject pandaHandEgg;
	public GameObject pandaHandWoodenSpoon;
	
	private EggOilBottleBehaviour oilBottle;
	private EggBowlBehaviour eggBowl;
	private WoodenSpoonBehaviour woodenSpoon;
	private CompletedEffectBehaviour completedEffect;

	// Use this for initialization
	void Start () {
		completedEffect = this.GetComponentInChildren<CompletedEffectBehaviour>();
		oilBottle = (EggOilBottleBehaviour)FindObjectOfType(typeof(EggOilBottleBehaviour));
		eggBowl = (EggBowlBehaviour)FindObjectOfType(typeof(EggBowlBehaviour));
		woodenSpoon = (WoodenSpoonBehaviour)FindObjectOfType(typeof(WoodenSpoonBehaviour));
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private enum FryingEggState {
		BringOil,
		PutOil,
		BringEggLiquid,
		PutEggLiquid,
		BringFryingShovel,
		FryIngredients,
		CompletedState,
		Waiting
	}
	
	void LateUpdate(){
		switch(state){
			case FryingEggState.BringOil:
				bringOil ();
				// The hand is brought in a single frame, and waiting starts on the next frame.
				setGameState(FryingEggState.PutOil);
				break;
			case FryingEggState.PutOil:
				if(assertOilAdded()){
					setGameState(FryingEggState.BringEggLiquid);
				}
				break;
			case FryingEggState.BringEggLiquid:
				bringEggLiquid();
				setGameState(FryingEggState.PutEggLiquid);
				break;
			case FryingEggState.PutEggLiquid:
				if(assertEggPoured()){
					setGameState(FryingEggState.BringFryingShovel);
				}
				break;
			case FryingEggState.BringFryingShovel:
				bringFryingShovel();
				setGameState(FryingEggState.FryIngredients);
				break;
			case FryingEggState.FryIngredients:
				if(assertFryingShovelUsed()){
					setGameState(FryingEggState.CompletedState);
				}
				break;
			case FryingEggState.CompletedState:
				completedEffect.startEffect();
				setGameState(FryingEggState.Waiting);
				break;
			case FryingEggState.Waiting:
				break;
		}
	}
	
    private void bringOil(){
        PandaHandBehaviour pandaHand = pandaHandOil.GetComponent<PandaHandBehaviour>();
        pandaHand.enabled = true;
		pandaHand.showHand();
    }
	
	private void bringEggLiquid(){
		PandaHandBehaviour pandaHand = pandaHandEgg.GetComponent<PandaHandBehaviour>();
        pandaHand.enabled = true;
		pandaHand.showHand();
	}
	
	private void bringFryingShovel(){
		PandaHandBehaviour pandaHand = pandaHandWoodenSpoon.GetComponent<PandaHandBehaviour>();
        pandaHand.enabled = true;
		pandaHand.showHand();
	}
	
	private void setGameState(FryingEggState gameState){
		Debug.Log ("CurrentGame State: " + gameState.ToString());
		state = gameState;
	}
	
	private bool assertOilAdded(){
		return assertObjectIsNull(oilBottle);
	}
	
	private bool assertFryingShovelUsed(){		
		return assertObjectIsNull(woodenSpoon);
	}
	
	private bool assertEggPoured(){
		return assertObjectIsNull(eggBowl);
	}
	
	/// <summary>
	/// Unity's == treats a destroyed object as null, so these checks become true once the tool's
	/// object has been destroyed.
	/// </summary>
	private bool assertObjectIsNull(Object nullObject){
		bool isObjectNull = false;
		if(nullObject == null){
			isObjectNull = true;
		}
		
		return isObjectNull;
	}
	
	/// <summary>
	/// Returns true only while state is CompletedState. That lasts until the next LateUpdate
	/// switches to Waiting.
	/// </summary>
	public bool IsGameCompleted()
	{
		bool isGameCompleted = false;
		
		if(state == FryingEggState.CompletedState)
		{
			isGameCompleted = true;
		}
		
		return isGameCompleted;
	}
}
