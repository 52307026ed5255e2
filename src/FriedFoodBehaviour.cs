using UnityEngine;

public class FriedFoodBehaviour : MonoBehaviour
{
	public int foodId;
	
	// Use this for initialization
	void Start ()
	{	
		
	}
	
	// Update is called once per frame
	void Update ()
	{
			
	}
	
	public void showSoySauceColor ()
	{
		GetComponent<PackedSprite> ().PlayAnim (0);
	}

	public void showOilBubble ()
	{
		OilBubbleBehaviour[] bubbles = GetComponentsInChildren<OilBubbleBehaviour> ();
		int length = bubbles.Length;
		// The upper bound is length - 1 so the index stays in range, as long as at least one
		// bubble child exists.
		int index = Mathf2.BetterRandomInt (0, length - 1);
		bubbles [index].activateBubble ();
	}
}
