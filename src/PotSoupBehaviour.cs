/*
 * Represents the soup pot. It offers a point-over-pot test that ignores depth, and two methods
 * that reveal the onion or corn soup sprite and count added layers. Start finds the sprites by the
 * object names onionSoup and cornSoup.
 */
using UnityEngine;

public class PotSoupBehaviour : MonoBehaviour {

	SphereCollider potCollider;

	public int LayerCount { get; private set; }

	private PackedSprite onionSoupLayer;
	private PackedSprite cornSoupLayer;

	// Use this for initialization
	void Start () {
		potCollider = GetComponent<SphereCollider>();
		onionSoupLayer = GameObject.Find ("onionSoup").GetComponent<PackedSprite> ();
		cornSoupLayer = GameObject.Find ("cornSoup").GetComponent<PackedSprite> ();
		LayerCount = 0;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public bool AssertPointOverSurface(  Vector3 point){
		// As in the pan's test, z is replaced by the bounds centre, so only x and y decide the
		// hit.
		Vector3 surfacePosition = new Vector3 (point.x,point.y, potCollider.bounds.center.z);
		return potCollider.bounds.Contains (surfacePosition);
	}
	
	public void SetCornLayerOn() {
		cornSoupLayer.Hide (false);
		// Counts calls rather than distinct layers; calling SetCornLayerOn twice gives 2.
		LayerCount++;
	}
	
	public void SetOnionLayerOn(){
		onionSoupLayer.Hide (false);
		LayerCount++;
	}
}
