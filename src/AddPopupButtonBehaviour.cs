/*
 * On touch, opens the full-version URL from CrossPromotionScript. It falls back to
 * CrossPromotionScript2's default URL when that script was not found or returns null or empty.
 */
using UnityEngine;

public class AddPopupButtonBehaviour : MonoBehaviour {
	
	private CrossPromotionScript crossPromotionScript;
	
	// Use this for initialization
	void Start () {
		this.crossPromotionScript = (CrossPromotionScript) FindObjectOfType(typeof(CrossPromotionScript));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void OnTouch(UnityInputDetectorTouch t)
	{
		string url = this.getAddUrl();
		if(url == null || url.Length == 0){
			url = this.getTemporaryUrl();
		}
		Application.OpenURL(url);
	}
	
	/// <summary>
	/// Returns an empty string when no CrossPromotionScript was found at Start.
	/// </summary>
	public string getAddUrl(){
		string url = string.Empty;
		if(assertCrossPromotion())
		{
			url = crossPromotionScript.getFullVersionUrl();
		}
		return url;
	}
	
	private string getTemporaryUrl(){
		string url = CrossPromotionScript2.GetDefaultUrl();
		// Every branch, and any platform not listed, ends with the same default URL.
		switch(Application.platform)
		{
			case RuntimePlatform.IPhonePlayer:
				url = CrossPromotionScript2.GetDefaultUrl();
				break;
			case RuntimePlatform.Android:
				string platformName = SystemInfo.deviceModel.ToLower();
				if(platformName.Contains("amazon"))
				{
					url = CrossPromotionScript2.GetDefaultUrl();		
				}
				else{
					url = CrossPromotionScript2.GetDefaultUrl();
				}
				break;
		}
		return url;
	}
	
	private bool assertCrossPromotion(){
		bool ret = false;
		if(crossPromotionScript != null){
			ret = true;
		}
		return ret;
	}

}
