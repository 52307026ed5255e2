/*
 * Sets up a parents' options screen. It loads strings for the system language, sets the promotion
 * toggle from saved data and saves each change the toggle reports through OnToggleButton. It also
 * shifts the HomeButton so its collider lines up with the camera's right edge.
 */
using UnityEngine;

public class ForParentManager : MonoBehaviour {
	
	private OptionToggleButton2 showPromotionToggle;
	
	//Animation Screen
	private bool animationPlayed = false;
	
	void Awake() {
		// Load Locale
		LanguageManager.Load(Application.systemLanguage);
	}
	
	// Use this for initialization
	void Start () {
		this.showPromotionToggle = this.prepareToggle("promotiontoggle", PersistentStorageManager.data.showPromotion);
		this.PrepareCloseButton();
	}
	
	private OptionToggleButton2 prepareToggle(string goName, bool val)
	{
		OptionToggleButton2 toggle = GameObject.Find(goName).GetComponent<OptionToggleButton2>();
		toggle.addExternalListener(gameObject);
		toggle.toggle(val);
		return toggle;
	}
	
	private void LateUpdate() {
		if(LoadingScreenBehaviour.isInstanceNull()) {
		}
	}
	
	private void PlayAnimation(){
		if(!this.animationPlayed){
			this.animationPlayed = true;
			AnimationHelper.SetToPercentageAndPlay(base.animation, 0f);
		}
	}
	
	private void OnToggleButton (OptionToggleButton2 button)
	{
		Debug.Log("receive dispatch");
		if (button == showPromotionToggle) {
			PersistentStorageManager.data.showPromotion = button.isOn ();
			PersistentStorageManager.Save ();
		}
	}
	
	private void PrepareCloseButton(){
		
		GameObject close = GameObject.Find("HomeButton");
		// Example: if the collider's right edge is at x 4.2 and the screen's right edge maps to x
		// 5.0, the button moves 0.8 to the right. A negative distance moves it left.
		float posX = close.collider.bounds.max.x;
	
		float width = Camera.mainCamera.GetScreenWidth();
		float limitX = Camera.mainCamera.ScreenToWorldPoint(new Vector3(width,0,0)).x;
		
		float distance = limitX - posX;
		
		close.transform.position += new Vector3(distance,0,0);
		
	}
}
