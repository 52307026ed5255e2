/*
 * Runs the pizza mini-game as a state machine: sauce the pie, put every ingredient on it, then
 * hand off to the oven scene. Start records each ingredient as pending and moves it into the bowl
 * with the matching id. Ingredients report back through putInCorrectPosition and putInBowl.
 * LateUpdate advances at most one state per frame, and the game is finished once no ingredient is
 * pending.
 */
using UnityEngine;
using System.Collections.Generic;

public class PizzaMiniGameBehaviour : MonoBehaviour {

	enum PizzaMiniGameState{ TomatoSauceState, TomatoSauceDoneState, IngredientsState, CompletedState, OvenScene}
	private SoundBehavior soundBehavior;
	private PizzaMiniGameState state;
	private BowlBehaviour[] bowls;
	private PizzaPieBehaviour pizzaPie;
	private TomatoSauceBehaviour tomatoSauce;
	private ShelfBehaviour shelf;
	/// <summary>
	/// Holds ingredients not yet placed on the pie; removing an entry marks it placed, so the
	/// second step ends when this is empty.
	/// </summary>
	private Dictionary<PizzaIngredientBehaviour,Vector3> ingredientCorrectPositions = new Dictionary<PizzaIngredientBehaviour, Vector3>();
	private CompletedEffectBehaviour completedEffect;
	/// <summary>
	/// Grows by 0.1 per placed ingredient, so each gets a lower z than the last: the first goes to
	/// pie z minus 0.1, the second to pie z minus 0.2.
	/// </summary>
	private float zOffset = 0.1f;
	private GameObject pizzaCamera;
	private OvenSceneManager ovenSceneManager;
	public GameObject sparksEffect;

	// Use this for initialization
	void Start () {
		pizzaCamera = transform.FindChild("Pizza Camera").gameObject;
		completedEffect = GetComponentInChildren<CompletedEffectBehaviour>();
		pizzaPie = GetComponentInChildren<PizzaPieBehaviour>();
		tomatoSauce = (TomatoSauceBehaviour) FindObjectOfType(typeof(TomatoSauceBehaviour));
		shelf = (ShelfBehaviour) FindObjectOfType(typeof(ShelfBehaviour));
		bowls = (BowlBehaviour[]) FindObjectsOfType(typeof(BowlBehaviour));

		PizzaIngredientBehaviour[] ingredients = (PizzaIngredientBehaviour[]) FindObjectsOfType(typeof(PizzaIngredientBehaviour));
		foreach(PizzaIngredientBehaviour ingredient in ingredients){
			ingredientCorrectPositions.Add(ingredient,ingredient.transform.position);
			putInBowl(ingredient);
		}
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
	}
	/// <summary>
	/// Loads the oven scene additively in Awake, ahead of Start, so its OvenSceneManager can be
	/// found when goToOvenScene runs after completion.
	/// </summary>
	void Awake(){
		Application.LoadLevelAdditive("oven");
	}
	// Update is called once per frame
	void Update () {
	}

	void LateUpdate(){
		if(state == PizzaMiniGameState.TomatoSauceState){
			if(assertFirstStepDone()){
				state = PizzaMiniGameState.TomatoSauceDoneState;
				Destroy(tomatoSauce.gameObject);
				shelf.moveIn();
				// fx sound effect for the shelf
				soundBehavior.stopClip();
				soundBehavior.playClipByType(SoundBehavior.SoundEnum.S003WOODSLIDEIN);
			}
		}else if(state == PizzaMiniGameState.TomatoSauceDoneState){
			// Passes through in a single frame: the state moves on while the pie swaps its sauce
			// drops for the round ketchup sprite.
			state = PizzaMiniGameState.IngredientsState;
			pizzaPie.showPizzaWithRoundKetchup();
		}else if(state == PizzaMiniGameState.IngredientsState){
			// check after each step
			if(assertSecondStepDone()){
				state = PizzaMiniGameState.CompletedState;
				shelf.moveOut();
				soundBehavior.playClipByType(SoundBehavior.SoundEnum.S011SPARKLESTAR);
			}
		}else if(state == PizzaMiniGameState.CompletedState){
			completedEffect.startEffect();
			// start oven scene
			Invoke("goToOvenScene",3f);

			// Leaving CompletedState at once keeps the effect and the three-second Invoke from
			// repeating on later frames.
			state = PizzaMiniGameState.OvenScene;
		}
	}

	private bool assertFirstStepDone(){
		return tomatoSauce.assertPizzaCovered();
	}

	private bool assertSecondStepDone(){
		bool isSecondStageDone = false;
		if(ingredientCorrectPositions.Count == 0){
			isSecondStageDone = true;
		}
		return isSecondStageDone;
	}

	public void putInCorrectPosition(PizzaIngredientBehaviour pizzaIngredient){
		Vector3 position = new Vector3();
		ingredientCorrectPositions.TryGetValue(pizzaIngredient,out position);
		float newZ = pizzaPie.transform.position.z - zOffset;
		zOffset += 0.1f;
		// Keeps the x and y where the player dropped it and changes only the depth.
		pizzaIngredient.transform.position = new Vector3(pizzaIngredient.transform.position.x,pizzaIngredient.transform.position.y,newZ);
		showSparksEffect(pizzaIngredient.transform.position);
		ingredientCorrectPositions.Remove(pizzaIngredient);
	}

	private void showSparksEffect(Vector3 position){
		Vector3 effectPosition = position + new Vector3(0,0,-1);
		Instantiate(sparksEffect, effectPosition, sparksEffect.transform.rotation);
	}

	/// <summary>
	/// Picks the first bowl whose bowlId equals the ingredient id; with no match, the ingredient
	/// stays where it is.
	/// </summary>
	public void putInBowl(PizzaIngredientBehaviour pizzaIngredient){
		foreach(BowlBehaviour bowl in bowls){
			if(bowl.bowlId == pizzaIngredient.id){
				bowl.putInBowl(pizzaIngredient);
				break;
			}
		}
	}

	private void goToOvenScene() {
		ovenSceneManager = (OvenSceneManager) FindObjectOfType(typeof(OvenSceneManager));
		setCamera(pizzaCamera,false);
		ovenSceneManager.showOven(OvenBehaviour.OvenFood.Pizza);
	}

	/// <summary>
	/// Toggles both the camera and its audio listener; the input detector is pointed at the camera
	/// only when enabling.
	/// </summary>
	private void setCamera(GameObject cameraObject,bool cameraEnabled){
		cameraObject.camera.enabled = cameraEnabled;
		cameraObject.GetComponent<AudioListener>().enabled = cameraEnabled;
		if(cameraEnabled){
			UnityInputDetectorBehaviour.setCamera(cameraObject.camera);
		}
	}
}
