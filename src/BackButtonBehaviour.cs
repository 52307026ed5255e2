/*
 * On a mouse press, casts a ray from this object's camera. If the ray hits this object's collider
 * and no loading screen exists, it loads "main" through the additive loading scene.
 */
using UnityEngine;

public class BackButtonBehaviour : MonoBehaviour {

	private bool loading;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) && !loading){
			loadMain();
		}
	}

	private void loadMain(){
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit = new RaycastHit();
		
		if( collider.Raycast(ray, out hit, float.MaxValue) && LoadingScreenBehaviour.isInstanceNull()){
			LoadingScreenBehaviour.nextScene = "main";
            Application.LoadLevelAdditive("loading");
			// Once set, later presses are ignored for the life of this object.
			loading = true;
		}
	}
}
