/*
 * Opens the game's Facebook page when touched, using URLs that the cross-promotion parser saved to
 * PlayerPrefs and a built-in web URL as the fallback. On iPhone it tries the app link first and
 * opens the web link if the app has not paused within a second. On Android it opens the web link
 * when the launcher reports failure. In the editor it opens the web link, and other platforms do
 * nothing.
 */
using System.Collections;
using UnityEngine;

public class LikeButton : MonoBehaviour
{
	private bool leftApp = false;
	private bool isOpeningFacebookPage = false;
	private string facebookPageUrlObbeTor = "http://facebook.gamehouse.example";
	private string facebookPageUrl = string.Empty;
	private string facebookPageUrlApp = string.Empty;
	
	void Start ()
	{
		StoreFacebookPageUrl();
		StoreFacebookPageAppUrl();
	}
	
	private void StoreFacebookPageUrl(){
		string tempURL = PlayerPrefs.GetString ("facebooklike");
		if (tempURL != null && tempURL.Length > 0) {
			facebookPageUrl = tempURL;
		} else {
			facebookPageUrl = facebookPageUrlObbeTor;
		}
	}
	
	private void StoreFacebookPageAppUrl(){
		string tempURL = PlayerPrefs.GetString ("facebooklikeapp");
		if (tempURL != null && tempURL.Length > 0) {
			facebookPageUrlApp = tempURL;
		}
	}
	
	void Update ()
	{
		
	}
	
	private void OnTouchRelease(UnityInputDetectorTouch touch){
		switch (Application.platform) {
			case RuntimePlatform.IPhonePlayer:
				if (!isOpeningFacebookPage) {
					StartCoroutine (OpenFacebookPageOnIPhone());
				}
				break;
			case RuntimePlatform.Android:
				OpenFacebookPageOnAndroid();
				break;
			case RuntimePlatform.WindowsEditor:
			case RuntimePlatform.OSXEditor:
				Application.OpenURL(facebookPageUrl);
				break;
		}					
	}
	
	private IEnumerator OpenFacebookPageOnIPhone(){
		isOpeningFacebookPage = true;
		if (facebookPageUrlApp.Length > 0) {
			Application.OpenURL (facebookPageUrlApp);
		}
		yield return new WaitForSeconds (1f);
		// A pause during the wait is taken to mean the app link opened. The flag is cleared so the
		// next tap starts fresh.
		if (leftApp) {
			leftApp = false;
		} else {
			Application.OpenURL (facebookPageUrl);
		}
		isOpeningFacebookPage = false;
	}
	
	private void OnApplicationPause(){
		leftApp = true;
	}
	
	private void OpenFacebookPageOnAndroid(){
		bool urlOpenedSuccessfully = false;
		if (facebookPageUrlApp.Length > 0) {
			urlOpenedSuccessfully = AndroidFacebookLauncher.OpenUrl(facebookPageUrlApp);
		}
		if(!urlOpenedSuccessfully){
			Application.OpenURL(facebookPageUrl);
		}
	}
}
