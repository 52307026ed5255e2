/*
 * Handles the back action, which comes from the Escape key or a touch on this object and is
 * ignored while a loading screen exists. In the main scene it closes an open parent lock window.
 * Otherwise, only at floor zero with no scrolling, it sends the camera to the road after the start
 * animation, or quits when the camera is outside the main building. In any other scene it records
 * the press and loads "main" through the loading scene. One copy persists across scene loads, and
 * only on Android or in the editor.
 */
using UnityEngine;

public class AndroidBackButton : MonoBehaviour {
	
	//Implemention of Singleton Pattern
	private static AndroidBackButton instance;
	
	private bool justPressed = false;

    // Use this for initialization
    void Start()
    {
		DontDestroyOnLoad(this.gameObject);
		// On other platforms the check fails even for the first copy, so every copy destroys
		// itself.
		if(AssertNoInstanceInAndroid()){
			instance = this;
		} else {
			Destroy(this.gameObject);
		}
    }

	private void OnTouch(UnityInputDetectorTouch touch){
		if(LoadingScreenBehaviour.isInstanceNull()){
			this.OnButtonPressed();
		}
	}
	
	private bool AssertNoInstanceInAndroid(){
		bool result = false;
		
		if(instance == null){
			if(Application.platform == RuntimePlatform.Android || Application.isEditor){
				result = true;
			}
		}
		
		return result;
	}
	
    // Update is called once per frame
    void LateUpdate()
    {
        if (Input.GetKey(KeyCode.Escape) && !justPressed && LoadingScreenBehaviour.isInstanceNull())
        {
            this.OnButtonPressed();
			// GetKey is true on every frame the key is held, so the flag and its half-second reset
			// make one hold fire once.
			justPressed = true;
			this.Invoke("ResetBackButton",0.5f);
        }
    }
	
	private void ResetBackButton(){
		justPressed = false;
	}
	
	private void OnButtonPressed()
    {
        string loadedLevel = Application.loadedLevelName;
		ParentLock parentLock = UnityObjectHelper.FindObjectByType<ParentLock>();
		StartAnimationBehaviour startAnimation = FindObjectOfType(typeof(StartAnimationBehaviour)) as StartAnimationBehaviour;
		HomeButtonBehaviour homeButton = FindObjectOfType(typeof(HomeButtonBehaviour)) as HomeButtonBehaviour;
		BuildingScrollingBehaviour scrolling = FindObjectOfType(typeof(BuildingScrollingBehaviour)) as BuildingScrollingBehaviour;
		
		if(loadedLevel == "main"){
			if(parentLock.IsOnScreen()){
				parentLock.HideWindow();
			} else if (BuildingScrollingBehaviour.currentStaticFloor == 0 && 
				   		scrolling.state == BuildingScrollingBehaviour.State.NONE){
				if(StartAnimationBehaviour.isCameraInMainBuilding && StartAnimationBehaviour.animationPlayed){
					homeButton.goToRoadPosition();
				} else if(!StartAnimationBehaviour.isCameraInMainBuilding){
					Debug.Log("!!!!! Quit Game");
					Application.Quit();
				}
			}
		} else {
			MinigameStatistics.GetInstance().OnBackButtonPressed();
			LoadingScreenBehaviour.nextScene = "main";
			Application.LoadLevelAdditive("loading");
		}
    }
}
