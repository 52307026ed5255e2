/*
 * Scatters a leftover sprite with a random frame and rotation. When something collides with it,
 * the leftover is pushed along the contact normal and spins each frame. It destroys itself once it
 * passes the table background's bounds plus a one-unit margin.
 */
using UnityEngine;

public class LeftoverBehaviour : MonoBehaviour {
	private Bounds backgroundBounds;
	private bool beenHit = false;
	float offSet = 1.0f;
	void Start () {
		backgroundBounds = GameObject.Find("TableBackground").renderer.bounds;
		
		// Integer Random.Range excludes its maximum, so the frame is 0 to 17 and the angle 0 to
		// 179.
		int random = Random.Range(0,18);
		int randomRot = Random.Range(0,180);
		//set random sprite
		GetComponent<PackedSprite>().PlayAnim(0,random);
		//set random rotation
		gameObject.transform.RotateAroundLocal( new Vector3(0,0,1), randomRot);
		gameObject.AddComponent<SphereCollider>();
	}
	
	void Update () {
		if(beenHit) {
			gameObject.transform.RotateAroundLocal( new Vector3(0,0,1), 0.5f);
			DestroySelfOnLeavingScreen();
		}
	}
	
	private void DestroySelfOnLeavingScreen()
	{
		
		if(transform.position.x < backgroundBounds.min.x-offSet ||
		   transform.position.x > backgroundBounds.max.x+offSet ||
		   transform.position.y < backgroundBounds.min.y-offSet ||
		   transform.position.y > backgroundBounds.max.y+offSet)
		{
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter(Collision collision){
		Debug.Log("X: "  + collision.contacts[0].normal.x + "   Y: " + collision.contacts[0].normal.y);

		// The force is 1000 times the first contact normal's x and y with z zeroed, so a normal of
		// (0.6, 0.8, 0) gives (600, 800, 0).
		Vector3 force = new Vector3(collision.contacts[0].normal.x * 1000.0f, collision.contacts[0].normal.y * 1000.0f, 0);
		
		beenHit = true;

		Debug.Log("Force X: " + force.x + "  Force Y: "+ force.y);
		gameObject.rigidbody.AddForce(force);
	    
	}
}
