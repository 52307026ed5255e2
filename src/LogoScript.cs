using UnityEngine;

public class LogoScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void LateUpdate () {
		//After the animation finished we load the main menu		
		if(!animation.isPlaying && !Application.isLoadingLevel){
			LoadMain();
		}
	}
	
	private void LoadMain(){
		Application.LoadLevel("main");
	}
}
