/*
 * Toggles every renderer of the lantern on each touch release and plays a clip when it lights.
 * Each time it comes on, the clients on floor 2 play a happy sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanternBehaviour : MonoBehaviour {

	private bool lightIsOn;
	
	public AudioClip lanternOnClip;
	
	void Start () {
		// Start switches the light off without sound, since the clip plays only when turning on.
		setLight(false);
	}
	
	void Update () {
	
	}
	
	private void OnTouchRelease(UnityInputDetectorTouch touch) {
		lightIsOn = !lightIsOn;
		setLight(lightIsOn);
		
		if (lightIsOn)
		{
			doAnimalReaction();
		}
	}
	
	private void doAnimalReaction() {
		List<RestaurantClientBehaviour> clients = MainBehaviour.findClientsByFloorId(2);
		foreach (RestaurantClientBehaviour client in clients) {
			client.playHappySound();
		}
	}
	
	private void setLight(bool lightOn) {
		if (lightOn) {
			audio.PlayOneShot(lanternOnClip);
		}
		// GetComponentsInChildren includes this object's own renderer, so the whole lantern hides
		// when it is off.
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach (Renderer renderer in renderers) {
			renderer.enabled = lightOn;
		}
	}
}
