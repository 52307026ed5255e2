/*
 * A scrambled egg piece that stays hidden until TurnOn shows it at a random size, enables its
 * collider and activates its child oil bubbles.
 */
using UnityEngine;

public class ScrambledEggBehaviour : MonoBehaviour {
	private OilBubbleBehaviour[] bubbles;
	
	// Use this for initialization
	void Start () {
		GetComponent<PackedSprite>().Hide(true);
		bubbles = GetComponentsInChildren<OilBubbleBehaviour>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void TurnOn()
	{
		// The float Random.Range gives 2 to 9, so the scale is 0.2 to 0.9; a roll of 5.0, for
		// example, halves the sprite. Each call scales the current size again.
		float randomScale = Random.Range(2.0f,9.0f) / 10;
		GetComponent<PackedSprite>().width = randomScale * GetComponent<PackedSprite>().width;
		GetComponent<PackedSprite>().height = randomScale * GetComponent<PackedSprite>().height;
		GetComponent<PackedSprite>().Hide(false);
		collider.enabled = true;
		
		foreach(OilBubbleBehaviour bubble in bubbles)
		{
			bubble.activateBubble();
		}
	}
}
