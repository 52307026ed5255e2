/*
 * Each ingredient carries a Type. Calls that pass a type go to every ingredient, and only those
 * whose Type matches react: they turn on their collider and gravity, jump above the mixer with a
 * spin and a downward push, or are reparented. Entering the trigger named "WaterSurface" plays the
 * add-fruit sound.
 */
using UnityEngine;

public class IngredientBehavior : MonoBehaviour {

	public int Type ;
	private SoundBehavior soundBehavior;
	// Use this for initialization
	void Start () {
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setPhysicsEnabled(int type){
		
		// Acts as a filter, since callers invoke this on every ingredient with one type.
		if(type ==Type ){
			
			GetComponentInChildren<Collider>().enabled = true;
			rigidbody.useGravity = true;
		}
		
		
	}
	
	public void setIngredientInBottle(int type){
		Vector3 leftBoundary = GameObject.Find("LeftMixerBoundPosition").transform.position;
		Vector3 rightBoundary = GameObject.Find("RightMixerBoundPosition").transform.position;
		
		// The random x is drawn for every ingredient, matching or not, between the two mixer bound
		// markers.
		float  randomX = Random.Range(leftBoundary.x,rightBoundary.x);
		
		if(type == 1){
			// Type 1 is centered instead of random and placed 2 units further along z. For
			// example, bounds at x -3 and 5 give x = 1.
			randomX = (leftBoundary.x + rightBoundary.x)/2;
			leftBoundary.z = leftBoundary.z +2;
		}
		
		Vector3  randPosition = new  Vector3(randomX ,leftBoundary.y ,leftBoundary.z);
		
		
		if(type ==Type ){
			transform.position = randPosition;
			
			// Starts it spinning at 10 radians per second about z and falling at 4 units per
			// second.
			rigidbody.angularVelocity  = new Vector3(0,0,10);
			rigidbody.velocity  = new Vector3(0,-4,0);
		}
		
		
	}
	
	public		void setParent(Transform parent , int type){
		if(type ==Type ){
			transform.parent = parent;
		}
		
	}
	
	public void DestroyIngredient(){
		Destroy(gameObject);
	}

	void OnTriggerEnter(Collider col){

		
		// Matches the other object by name only.
		if(col.gameObject.name == "WaterSurface" ){
			soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S024ADDFRUITINMILK);
			
		}
		
	}

}
