using UnityEngine;

public class CherryPlateBehavior : MonoBehaviour {

	// array for cherry behavior
	private CherryBehavior[] cherryBehaviors;


	private Transform plateSurface;

	// Use this for initialization
	void Start () {
		cherryBehaviors = (CherryBehavior[])FindObjectsOfType(typeof(CherryBehavior));

		plateSurface = transform.FindChild("PlateSurface");
		
	
	}
	
	// Update is called once per frame
	void Update () {
		
	
	}



	 /// <summary>
	 /// Picks a point within the plate surface's sphere collider, in world space.
	 /// </summary>
	 Vector3 getRandomPointOnPlate(){
		Bounds surface = plateSurface.GetComponent<SphereCollider>().bounds;
		Vector3 randomPoint = Random.insideUnitSphere * surface.extents.x;


		 
		
		return surface.center + randomPoint  ;
	}


	public void putOnPlate(GameObject gameObject){
	
		Vector3 randomPosition = getRandomPointOnPlate();
		// z is taken from the plate surface so the cherry lies on it regardless of the random z.
		gameObject.transform.position = new Vector3(randomPosition.x ,randomPosition.y , plateSurface.position.z);
		gameObject.transform.parent = transform;
	}

}
