/*
 * Lets the player carry a plate of fruit from the shelf to the mixer. Touching it plays a pickup
 * sound and reparents it off the shelf, which then moves out. On any mouse release while the plate
 * sits over the mixer entrance, the mixer is marked full, each fruit child gets physics and is
 * handed to the mixer, and the plate destroys itself.
 */
using UnityEngine;

public class PlateYogurtBehaviour : MonoBehaviour {

    private ShelfBehaviour shelf;
    private MixerBehaviour mixer;
    private SoundBehavior soundBehavior;

	// Use this for initialization
	void Start () 
    {
        this.soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
        this.shelf = this.transform.parent.GetComponent<ShelfBehaviour>();
        this.mixer = (MixerBehaviour)FindObjectOfType(typeof(MixerBehaviour));
	}
	
	// Update is called once per frame
	void Update () 
    {
	    if(Input.GetMouseButtonUp(0))
        {
            bool isPositionValid = this.mixer.assertPointOverEntrance(this.transform.position);
            if(isPositionValid)
            {
                this.putFruitsAtMixerEntrance();
                Destroy(this.gameObject);
            }
        }
	}

    private void OnTouch(UnityInputDetectorTouch t)
    {
        this.soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S004PICKUPINGREDIENTS);
        this.detachPlate();
    }
	
    private void putFruitsAtMixerEntrance()
    {
        this.mixer.setIsFull(true);
        YogurtFruitBehaviour[] yogurtFruits = this.GetComponentsInChildren<YogurtFruitBehaviour>();
        foreach(YogurtFruitBehaviour yogurtFruit in yogurtFruits)
        {
		    yogurtFruit.setPhysicsEnabled(true);
            this.mixer.putAtMixerEntrance(yogurtFruit.gameObject);
        }
    }

    private void detachPlate()
    {
        // The parent check makes detaching happen once only, because later touches find the plate
        // already reparented and do nothing.
        if(this.transform.parent == this.shelf.transform) 
		{
            this.transform.parent = this.shelf.transform.parent;
            this.shelf.moveOut();
        }
    }
}
