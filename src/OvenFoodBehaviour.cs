/*
 * Shows the pizza or apple pie child object. It switches that food's sprite and the smoke emitter
 * to match the cooking state that OvenBehaviour sets.
 */
using UnityEngine;

public class OvenFoodBehaviour : MonoBehaviour {

	public enum FoodState {
		NotCooked,
		Cooking,
		Ready
	}
	
	private FoodState state;

	private OvenFoodSmokeBehaviour ovenFoodSmoke;

	private Transform applePie;
	private Transform pizza;
	/// <summary>
	/// Set by setPizzaVisible or setApplePieVisible; setState needs it set first.
	/// </summary>
	private GameObject currentFood;

	// Use this for initialization
	void Start () {
		ovenFoodSmoke = (OvenFoodSmokeBehaviour)FindObjectOfType(typeof(OvenFoodSmokeBehaviour));

		pizza = transform.FindChild("Pizza");
		applePie = transform.FindChild("ApplePie");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void setState(FoodState foodState){
		state = foodState;
		switch (state) {
		case FoodState.NotCooked:
			// Each state plays animation 0 on the food's PackedSprite, with a second argument of
			// 0, 1 or 2. Cooking and Ready both keep the smoke on.
			currentFood.GetComponent<PackedSprite>().PlayAnim(0, 0);
			ovenFoodSmoke.hideSmoke();
			break;
		case FoodState.Cooking:			
			currentFood.GetComponent<PackedSprite>().PlayAnim(0, 1);
			ovenFoodSmoke.showSmoke();
			break;
		case FoodState.Ready:
			currentFood.GetComponent<PackedSprite>().PlayAnim(0, 2);
			ovenFoodSmoke.showSmoke();
			break;
		}
	}
	
	public void setPizzaVisible(bool visible){
		pizza.renderer.enabled = visible;
		// Whichever visibility call ran last picks the food that setState animates.
		currentFood = pizza.gameObject;
	}
	
	public void setApplePieVisible(bool visible){
		applePie.renderer.enabled = visible;
		currentFood = applePie.gameObject;
	}
}
