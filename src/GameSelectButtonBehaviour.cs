/*
 * Loads the scene named in sceneName when touched, and hides and disables every other such button
 * so that only one load starts.
 */
using UnityEngine;

public class GameSelectButtonBehaviour : MonoBehaviour {
	
	public string sceneName;

	private bool isLoading = false;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnTouch(UnityInputDetectorTouch t) {
		loadMiniGame();
		
	}
	
	private void loadMiniGame(){
		// isLoading stops repeated touches from calling LoadLevel again.
		if(!isLoading){
			isLoading = true;
			disableOtherButtons();
			Application.LoadLevel(sceneName);
		}
	}
	
	private void disableOtherButtons(){
		GameSelectButtonBehaviour[] gameSelectButtons = (GameSelectButtonBehaviour[])FindObjectsOfType(typeof(GameSelectButtonBehaviour));
		foreach (GameSelectButtonBehaviour button in gameSelectButtons){
			if (button != this){
				button.disableButton();
			}
		}
	}
	
	public void disableButton(){
		// Turning off the collider stops touches from reaching this button.
		collider.enabled = false;
		renderer.enabled = false;
	}
	
	
}
