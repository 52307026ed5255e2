/*
 * A hidden oil bubble sprite that fried food can trigger; activateBubble shows it and plays one of
 * its animations, chosen by Mathf2.BetterRandomInt between 0 and the last index.
 */
using UnityEngine;

public class OilBubbleBehaviour : MonoBehaviour
{
	PackedSprite bubbleSprite;

	// Use this for initialization
	void Start ()
	{
		bubbleSprite = GetComponent<PackedSprite> ();
		GetComponent<Renderer>().enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
			
	}

	public void activateBubble ()
	{		
		GetComponent<Renderer>().enabled = true;
		
		setRandomBubble ();
	}

	void setRandomBubble ()
	{
		int animationLength = bubbleSprite.animations.Length;
		int randomIndex = Mathf2.BetterRandomInt (0, animationLength - 1);
		bubbleSprite.PlayAnim (randomIndex);
	}
}
