using UnityEngine;

public class ReturnToMainBehaviour : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Unlike the back buttons, this records no back press and does not check for an existing
	/// loading screen.
	/// </summary>
	private void OnTouch(UnityInputDetectorTouch t){
		LoadingScreenBehaviour.nextScene = "main";
		Application.LoadLevelAdditive("loading");
	}
}
