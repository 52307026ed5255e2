using UnityEngine;

/// <summary>
/// A plate of food that empties into the wok when released over the wok's surface.
/// </summary>
public class PlateWokBehaviour : MonoBehaviour
{
	public AudioClip AddInFryingPanFirst;
	
	WokBehaviour wok;
	WokSmokeBehaviour smoke;
	WokSmokePoofBehaviour smokePoof;

	SoundBehavior soundBehavior;
	
	// Use this for initialization
	void Start ()
	{
		soundBehavior = (SoundBehavior)FindObjectOfType (typeof(SoundBehavior));
		
		wok = (WokBehaviour)FindObjectOfType (typeof(WokBehaviour));
		smoke = (WokSmokeBehaviour)FindObjectOfType (typeof(WokSmokeBehaviour));
		smokePoof = (WokSmokePoofBehaviour)FindObjectOfType (typeof(WokSmokePoofBehaviour));
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Reacts to any release while the plate is over the surface, not only to releasing this
		// plate, until the plate is used (its collider is off).
		if (Input.GetMouseButtonUp (0) && GetComponent<Collider>().enabled) {
			bool isOverSurface = wok.assertPointOverSurface (transform.position);
			if (isOverSurface) {
				putFoodOnWokSurface ();
				showWokSmoke ();
				
				// The collider is off for the second before the destroy, so the plate cannot be
				// picked up again.
				GetComponent<Collider>().enabled = false;
				
				Destroy (gameObject, 1.0f);
			}
		}
	}
	
	void OnTouch (UnityInputDetectorTouch t)
	{
		soundBehavior.playOneShotByType (SoundBehavior.SoundEnum.S004PICKUPINGREDIENTS);
	}

	void putFoodOnWokSurface ()
	{
		audio.PlayOneShot(AddInFryingPanFirst);
		
		FriedFoodBehaviour[] foods = GetComponentsInChildren<FriedFoodBehaviour> ();
		foreach (FriedFoodBehaviour food in foods) {
			// Each food's collider is enabled here so it becomes touchable only once it is in the
			// wok.
			food.GetComponent<Collider>().enabled  = true;
			food.showOilBubble ();
			wok.putOnWokSurface (food.gameObject);
		}
	}
	
	void showWokSmoke ()
	{
		smoke.showSmoke ();
		smokePoof.makePoof ();
	}
}
