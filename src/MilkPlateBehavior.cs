using UnityEngine;



/// <summary>
/// Plates of ingredients; dropping one at the milk entrance pours its type into the shaker and
/// removes the plate.
/// </summary>
public class MilkPlateBehavior : MonoBehaviour {


	public int plateId;
	public int ingredientType;
	private MilkBottleBehaviour milkBottleBehaviour;
	private IngredientBehavior[] ingredientBehaviors;

	// milk shake behaviour, for close the shaker lid
	private MilkShakeBehavior milkShakeBehavior;

	// get the sound behavior
	private SoundBehavior soundBehavior;

	// count of the plate pour
	static int plateCount;
	// dragging flag
	private bool isDragged;
	
	// Use this for initialization
	void Start () {
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
		milkBottleBehaviour = (MilkBottleBehaviour)FindObjectOfType(typeof(MilkBottleBehaviour));
		ingredientBehaviors = (IngredientBehavior[])FindObjectsOfType(typeof(IngredientBehavior));
		milkShakeBehavior = (MilkShakeBehavior)FindObjectOfType(typeof(MilkShakeBehavior));

		// Every plate resets the shared count at start, which clears it between rounds.
		plateCount = 0; 
	
	}
	
	// Update is called once per frame
	void Update () {

		if (isDragged) { 
			doMove ();
		}

		Release ();
		
	}
	
	void OnTouch(UnityInputDetectorTouch t){
		isDragged = true;
		
		
	}
	
	private void Release(){
		
		if(Input.GetMouseButtonUp(0)){
			isDragged = false;
			
			
			if(milkBottleBehaviour.isAtEntrance(gameObject)){
				
				foreach(IngredientBehavior ingredientBehavior in ingredientBehaviors ){
					ingredientBehavior.setIngredientInBottle(ingredientType);
					ingredientBehavior.setPhysicsEnabled(ingredientType);
					// Ingredients are moved under the plate's grandparent so they stay after the
					// plate is destroyed.
					ingredientBehavior.setParent(transform.parent.parent,ingredientType);
				}
				plateCount ++ ;
				
				//if finish pouring both plate, shake animation is enabled		
				if(plateCount ==2){

					soundBehavior.playClipByType(SoundBehavior.SoundEnum.S003WOODSLIDEIN);
					// move out the shelf with both cherry and plates
					ShelfBehaviour[] shelfBehaviours = (ShelfBehaviour[])FindObjectsOfType(typeof(ShelfBehaviour));

					foreach(ShelfBehaviour shelfBehaviour  in shelfBehaviours ){

						shelfBehaviour.moveOut();
					}

					// close the shaker lid
					milkShakeBehavior.CloseLid();
				
				}

				Destroy(gameObject);	
			}
		}
	}
	
	private void doMove(){
		
		Vector3 position = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		
		transform.position = new Vector3(position.x,position.y,transform.position.z) ;
		
	}


}
