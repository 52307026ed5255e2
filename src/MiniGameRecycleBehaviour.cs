/*
 * Plays the recycle game's sounds, starts the completion effect and loads the main scene three
 * seconds after finishRecycle. On start, if the camera's screen width exceeds 1024, the box
 * colliders under the IpadDampBoard children become triggers.
 */
using UnityEngine;

public class MiniGameRecycleBehaviour : MonoBehaviour {

	public AudioClip completedStarClip;
	public AudioClip dropSatrClip;
	public Camera recycleCamera;

	// Use this for initialization
	void Start () {
		setDampBoardThroughCamera();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void finishRecycle() {
		audio.PlayOneShot(completedStarClip);

		transform.FindChild("CompletedEffect").GetComponentInChildren<CompletedEffectBehaviour>().startEffect();

		Invoke("goToEndScene",3.0f);
	}

	private void goToEndScene() {
		LoadingScreenBehaviour.nextScene = "main";
		Application.LoadLevelAdditive("loading");
	}

	public void playDropStar() {
		audio.PlayOneShot(dropSatrClip);
	}


	private void setDampBoardThroughCamera() {
		Debug.Log(recycleCamera.GetScreenWidth());
		if(recycleCamera.GetScreenWidth() > 1024.0f) {
			Debug.Log("in");
			Transform ipadDampHolder = GameObject.Find("IpadDampBoard").transform;
			// Iterating a Transform visits its direct children only; GetComponentInChildren also
			// checks each child itself before its descendants.
			foreach(Transform ipadDampBoard in ipadDampHolder) {
				ipadDampBoard.GetComponentInChildren<BoxCollider>().isTrigger = true;
			}
		}
	}
}
