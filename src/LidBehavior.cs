using UnityEngine;

public class LidBehavior : MonoBehaviour {

	// obtain the button behaviour
	private buttonBehavior ButtonBehavior;

	// Use this for initialization
	void Start () {
		ButtonBehavior = (buttonBehavior)FindObjectOfType(typeof(buttonBehavior));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The shake button is enabled before the lid animation plays.
	/// </summary>
	public void CloseLid(){

		// make the shaker available
		ButtonBehavior.isButtonEnabled = true;

		// play the animation of closing the shaker lid 
		animation.Play();

	}

}
