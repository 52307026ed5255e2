/*
 * Handles a left click on this object's collider, using a ray from the Camera component on this
 * same object. On a hit, and only when no loading screen exists, it turns landscape autorotation
 * back on, records the back press and loads the loading scene additively with "main" as the next
 * scene.
 */
using UnityEngine;

public class AllBackButtonBehaviour : MonoBehaviour {
	
	private bool loading = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) && !loading){
			this.LoadMain();
		}
	}
	
	private void LoadMain(){
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		if(collider.Raycast(ray, out hit, float.MaxValue)){
			if(LoadingScreenBehaviour.isInstanceNull()){
				SetRotationBackOn();
				MinigameStatistics.GetInstance().OnBackButtonPressed();
				LoadingScreenBehaviour.nextScene = "main";
				Application.LoadLevelAdditive("loading");
				// This is never reset, so Update ignores every later click once a load has
				// started.
				loading = true;
			}
		}
	}
	
	private void SetRotationBackOn(){
		if(!Screen.autorotateToLandscapeLeft)
	    {
	       Screen.autorotateToLandscapeLeft = true;
	    }
		
	    if(!Screen.autorotateToLandscapeRight)
	    {
	       Screen.autorotateToLandscapeRight = true;
	    }
	}
}
