/*
 * Supports the frying scripts: it reports the bottle's pour point, tests whether a point lies over
 * its child capsule collider, places objects at random spots on its surface and loops the frying
 * sound.
 */
using UnityEngine;

public class WokBehaviour : MonoBehaviour {
	public AudioClip addInFryingPanSecond;
	
	Transform wokFood;
	Transform bottlePoint;
	
	// Use this for initialization
	void Start () {
		
		audio.clip = addInFryingPanSecond;
		
		wokFood = transform.FindChild ("WokFood");
		bottlePoint = transform.FindChild ("BottlePoint");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public Vector3 getBottlePosition(){
		return bottlePoint.position;
	}
	
	public bool assertPointOverSurface(Vector3 point){
		CapsuleCollider capsuleCollider = GetComponentInChildren<CapsuleCollider>();
		// The point is moved to the collider's depth so that only x and y matter, and the test
		// uses the axis-aligned bounds rather than the capsule shape.
		Vector3 checkPoint = new Vector3(point.x, point.y,capsuleCollider.gameObject.transform.position.z);
		return capsuleCollider.bounds.Contains(checkPoint);
	}
	
	public void putOnWokSurface(GameObject gameObject){
		Vector3 randomPoint = getRandomPointOnWokSurface();
		
		gameObject.transform.position = new Vector3(randomPoint.x, randomPoint.y, wokFood.position.z);
		gameObject.transform.parent = transform;
	}
	
	Vector3 getRandomPointOnWokSurface(){
		Bounds wokBounds = GetComponentInChildren<CapsuleCollider>().bounds;

		// Picks an offset inside a sphere one third the length of the bounds' extents, in local
		// space, then converts it to world space.
		Vector3 randomPoint = UnityEngine.Random.insideUnitSphere * wokBounds.extents.magnitude/3.0f;

		return transform.TransformPoint(randomPoint);
	}
		
	public void playWokFrying(){
		audio.loop = true;
		audio.Play();
	}
	
	public void stopWokFrying(){
		audio.Stop();	
	}
}
