using UnityEngine;

public class LidBehavior : MonoBehaviour {

	// obtain the button behaviour
	private buttonBehavior mixButton;

	// Use this for initialization
	void Start () {
		mixButton = (buttonBehavior)FindObjectOfType(typeof(buttonBehavior));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The shake button is enabled before the lid animation plays.
	/// </summary>
	public void CloseLid(){

		// make the shaker available
		mixButton.isButtonEnabled = true;

		// play the animation of closing the shaker lid 
		animation.Play();

	}

}
