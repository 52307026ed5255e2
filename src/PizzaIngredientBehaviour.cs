/*
 * Lets the player drag a pizza ingredient with the mouse and drop it on the pie or back into its
 * bowl. A touch starts the drag, and each frame the ingredient follows the cursor while the left
 * button is held. On release, the drop point is tested against the pie and handed to the
 * mini-game, which places it.
 */
using UnityEngine;

public class PizzaIngredientBehaviour : MonoBehaviour {

	public int id;

	private bool isDragged;
	/// <summary>
	/// Set once the ingredient lands on the pie; after that, Update ignores all input for it.
	/// </summary>
	private bool isLocked;

	private static float zOffset = 0.1f;
	private SoundBehavior soundBehavior;

	// Use this for initialization
	void Start () {
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
	}

	
	// Update is called once per frame
	void Update () {
		if(isDragged && !isLocked){
			if(Input.GetMouseButton(0)){
				moveIngredient();
			}else if(Input.GetMouseButtonUp(0)){
				putIngredient();
			}
		}
	}

	void OnTouch(UnityInputDetectorTouch t){
		soundBehavior.playClipByType(SoundBehavior.SoundEnum.S004PICKUPINGREDIENTS);
		isDragged = true;
	}

	private void putIngredient(){
		isDragged = false;
		PizzaPieBehaviour pizzaPie = (PizzaPieBehaviour) FindObjectOfType(typeof(PizzaPieBehaviour));
		PizzaMiniGameBehaviour miniGame = (PizzaMiniGameBehaviour) FindObjectOfType(typeof(PizzaMiniGameBehaviour));
		// Takes the pie's z, so only x and y decide whether the point falls inside the pie
		// collider's bounds.
		Vector3 centerPosition = new Vector3(transform.position.x,transform.position.y,pizzaPie.transform.position.z);
		if(pizzaPie.assertPointOnPizza(centerPosition)){
			soundBehavior.playClipByType(SoundBehavior.SoundEnum.S011SPARKLESTAR);
			miniGame.putInCorrectPosition(this);
			transform.parent = pizzaPie.transform;
			isLocked = true;
		}else{
			// go back
			soundBehavior.playClipByType(SoundBehavior.SoundEnum.S005PLACEINGREDIENTS);
			miniGame.putInBowl(this);
		}
	}

	private void moveIngredient(){
		Vector3 mousePosition = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(mousePosition.x,mousePosition.y,transform.position.z);
	}
}
