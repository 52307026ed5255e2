/*
 * On touch, turns landscape autorotation back on and loads the loading scene additively with main
 * as the next scene; the loading flag makes later touches do nothing.
 */
using UnityEngine;

public class CrossButton : MonoBehaviour {
	
	private bool loading;
	
	private void Start () {

    }
	
	private void Update () {
	
	}
	
	private void OnTouch () {
		if (!loading) {
			LoadMain();	
		}
		
	}
	
	private void LoadMain () {
		SetRotationBackOn ();
        LoadingScreenBehaviour.nextScene = "main";
        Application.LoadLevelAdditive ("loading");	
		loading = true;
	}
	
	private void SetRotationBackOn() {
		if (Screen.autorotateToLandscapeLeft != true) {
			Screen.autorotateToLandscapeLeft = true;
		}
		if (Screen.autorotateToLandscapeRight != true) {
			Screen.autorotateToLandscapeRight = true;
		}
	}
}
