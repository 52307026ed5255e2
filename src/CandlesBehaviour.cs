/*
 * Toggles the candle light sprites on each touch release and plays a clip when they switch on.
 * Each time they come on, the clients on floor 1 play a happy sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class CandlesBehaviour : MonoBehaviour
{
	public AudioClip candleOnClip;
	private List<PackedSprite> lightSprites;
	private bool lightOn;
	
	void Start()
	{
		lightSprites = new List<PackedSprite>(GetComponentsInChildren<PackedSprite>());
		// The first PackedSprite found is left out of toggling, and the rest are treated as the
		// lights.
		lightSprites.Remove(GetComponentInChildren<PackedSprite>());
	}
	
	void Update()
	{
		
	}
	
	private void OnTouchRelease(UnityInputDetectorTouch touch)
	{
		turnLightOnOff();
		if (lightOn)
		{
			doAnimalReaction();
		}
	}
	
	private void turnLightOnOff()
	{
		if (!lightOn)
		{
			// lightOn still holds the old value here, so the clip plays only on the off-to-on
			// switch.
			audio.PlayOneShot(candleOnClip);
		}
		lightOn = !lightOn;
		foreach (PackedSprite lightSprite in lightSprites)
		{
			lightSprite.renderer.enabled = lightOn;
		}
	}
	
	private void doAnimalReaction() {
		List<RestaurantClientBehaviour> clients = MainBehaviour.findClientsByFloorId(1);
		foreach (RestaurantClientBehaviour client in clients) {
			client.playHappySound();
		}
	}
}
