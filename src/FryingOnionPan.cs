/*
 * Provides the pan's hit test and food placement. A point counts as over the pan when its x and y,
 * taken at the depth of the SphereCollider bounds' centre, fall inside those bounds. Placed food
 * lands at a random spot at the DropPoint child's depth and becomes a child of the pan.
 */
using UnityEngine;

public class FryingOnionPan : MonoBehaviour {


	private Transform placeFoodPoint;

	// Use this for initialization
	void Start () {
		placeFoodPoint = transform.FindChild ("DropPoint");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public bool AssertPointOverSurface(  Vector3 point){
		Debug.Log ("Position Off Plate: " + point);
		SphereCollider collider = GetComponent<SphereCollider>();
		// Replacing z with the bounds centre makes the test depend only on x and y, so a dish
		// dragged at another depth can still hit.
		Vector3 surfacePosition = new Vector3 (point.x,point.y, collider.bounds.center.z);
		Debug.Log ("Surface Position: " + surfacePosition);
		return collider.bounds.Contains (surfacePosition);
	}

	public void putOnPanSurface (GameObject gameObject){
		Vector3 randomPosition = getRandomPointOnPanSurface ();
		
		gameObject.transform.position = new Vector3 (randomPosition.x, randomPosition.y, placeFoodPoint.position.z);
		gameObject.transform.parent = transform;
	}

	Vector3 getRandomPointOnPanSurface() {
		Bounds bounds = GetComponent<SphereCollider>().bounds;
		// The radius is a third of the bounds' half-diagonal, e.g. extents (3,3,3) give a
		// magnitude of about 5.2 and a radius of about 1.73, before the local y shift and
		// TransformPoint.
		Vector3 randomPoint = Random.insideUnitSphere * bounds.extents.magnitude/3;
		randomPoint.y += 2.5f;
		return transform.TransformPoint (randomPoint);
	}
}
