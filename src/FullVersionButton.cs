/*
 * On release, opens the full-version URL from CrossPromotionScript2 if that script exists and
 * returns a non-empty string; otherwise it opens the class's default URL.
 */
using UnityEngine;

public class FullVersionButton : MonoBehaviour {

	private CrossPromotionScript2 crossPromotionScript;

	// Use this for initialization
	void Start () {
		this.crossPromotionScript = (CrossPromotionScript2)FindObjectOfType(typeof(CrossPromotionScript2));
	}

	private void OnTouchRelease(UnityInputDetectorTouch touch){
		string url = CrossPromotionScript2.GetDefaultUrl();
		if(crossPromotionScript != null && crossPromotionScript.getFullVersionUrl().Length > 0)
		{
			url = crossPromotionScript.getFullVersionUrl();
		}
		
		Application.OpenURL(url);
	}
}
