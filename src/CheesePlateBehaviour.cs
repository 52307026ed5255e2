using UnityEngine;

public class CheesePlateBehaviour : MonoBehaviour {
	
	private MouseBehaviour mouse;
	
	// Use this for initialization
	void Start () {
		this.mouse = (MouseBehaviour) FindObjectOfType(typeof(MouseBehaviour));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	 
	
 	private void OnTouch(UnityInputDetectorTouch t)
	{
		// Only starts the mouse run when it is back in its caught state, so taps during a run do
		// nothing.
		if(this.mouse.beenCaught == true)
		{
            this.mouse.StartMouseRun();
        }
	}
	
	
}
