/*
 * Drives the soy sauce bottle. A touch starts a drag and frees the bottle from the panda hand
 * holding it, and Update follows the pointer until release. On touch release over the wok, the
 * bottle is snapped so its cap sits at the wok's bottle point, its collider is disabled and the
 * pour animation plays. When the animation ends, a drop falls 3 units; after that the food is
 * tinted, a sound plays, the oil animates, and the drop and bottle are destroyed.
 */
using UnityEngine;

public class SoySauceBehaviour : MonoBehaviour {
	public GameObject soySauceDropPrefab;
	WokBehaviour wok;
	
	Transform soySauceCap;
	bool isDragged;
	bool isDetached;
	
	GameObject soySauceDrop;
	
	// Use this for initialization
	void Start () {
		wok = (WokBehaviour) FindObjectOfType(typeof(WokBehaviour));
		soySauceCap = transform.FindChild("SoySauceCap");
	}
	
	// Update is called once per frame
	void Update () {
		if (isDragged){
			if(Input.GetMouseButton(0)){
				doMove();
			} else if (Input.GetMouseButtonUp(0)) {
				isDragged = false;	
			}
		}
	}

	void OnTouch (UnityInputDetectorTouch t)
	{
		isDragged = true;		
		detachFromPandaHand();
	}
	
	/// <summary>
	/// The search succeeds at most once: the bottle moves to its holder's parent so it stays in the
	/// scene after the hand hides, and later touches skip the search.
	/// </summary>
	void detachFromPandaHand(){
		if (!isDetached){
			PandaHandBehaviour[] pandaHands = (PandaHandBehaviour[])FindObjectsOfType(typeof(PandaHandBehaviour));
			foreach (PandaHandBehaviour hand in pandaHands){
				if (transform.parent == hand.transform){
					isDetached = true;			
					transform.parent = hand.transform.parent;
					hand.hideHand();
					break;
				}	
			}
		}
	}
	
	void doMove(){
		Vector3 mousePoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		
		transform.position = new Vector3(mousePoint.x, mousePoint.y, transform.position.z);
	}
	
	void OnTouchRelease (UnityInputDetectorTouch t)
	{		
		if(wok.assertPointOverSurface(soySauceCap.position)){
			Vector3 bottlePosition = wok.getBottlePosition();
			Vector3 soySauceCurrentPosition = transform.position;
			
			// Subtracting the cap's local offset puts the cap, not the bottle origin, on the
			// bottle point; this lines up exactly when the bottle has no rotation or scale.
			transform.position = new Vector3(bottlePosition.x, bottlePosition.y, soySauceCurrentPosition.z) - soySauceCap.localPosition;
		
			animateSoySauce();
		}
	}
	
	void animateSoySauce(){
		collider.enabled = false;
		GetComponent<PackedSprite>().SetAnimCompleteDelegate(dropSoySauce);
		GetComponent<PackedSprite>().PlayAnim(0);
	}	
	
	void dropSoySauce(SpriteRoot spriteRoot){
		// The delegate fires after any animation, but only the end of animation 0, the pour,
		// creates a drop.
		int currentAnim = GetComponent<PackedSprite>().GetCurAnim().index;
		
		if (currentAnim == 0){
			createSoySauceDrop();
		}
	}
		
	void createSoySauceDrop(){
		soySauceDrop = (GameObject) Instantiate(soySauceDropPrefab, soySauceCap.position, soySauceDropPrefab.transform.rotation);
		// When the 0.5 s eased fall ends, iTween calls showSoySauceAdded on this bottle's object.
		iTween.MoveBy(soySauceDrop, iTween.Hash("amount", new Vector3(0.0f, -3f, 0f), "time", 0.5f, "oncomplete","showSoySauceAdded", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInCubic));
	}
	
	void showSoySauceAdded(){
		Destroy(soySauceDrop);
		showSoySauceOnFood();		
		showSoySauceInOil();
		Destroy(gameObject);
	}
	
	void showSoySauceInOil(){
		FryingOilBehaviour frying = (FryingOilBehaviour) FindObjectOfType(typeof(FryingOilBehaviour));
		frying.showSoySauceAnimation();
	}
	
	void showSoySauceOnFood(){
		SoundBehavior sound = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));		
		sound.playOneShotByType(SoundBehavior.SoundEnum.S014ADDOIL);	
					
		FriedFoodBehaviour[] foods = (FriedFoodBehaviour[]) FindObjectsOfType(typeof(FriedFoodBehaviour));
		
		foreach(FriedFoodBehaviour food in foods){
			food.showSoySauceColor();
		}
	}
}
