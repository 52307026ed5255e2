/*
 * Oil layer in the wok that starts hidden; showSpreadOilAnimation plays the add-sauce sound,
 * reveals it and plays animation 0, while showSoySauceAnimation switches to animation 2.
 */
using UnityEngine;

public class FryingOilBehaviour : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{		
		GetComponent<Renderer>().enabled = false;
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void showSpreadOilAnimation ()
	{
		SoundBehavior soundBehavior = (SoundBehavior)FindObjectOfType (typeof(SoundBehavior));
		soundBehavior.playClipByType (SoundBehavior.SoundEnum.S017ADDSAUCE);	
		
		GetComponent<Renderer>().enabled = true;
		GetComponent<PackedSprite> ().PlayAnim (0);
	}
	
	public void showSoySauceAnimation ()
	{
		GetComponent<PackedSprite> ().PlayAnim (2);
	}
}
