using System;
using UnityEngine;

public class ReviewUsButton : MonoBehaviour {
	
	public string reviewUsLink = String.Empty;
	
    void Start ()
    {
		// A stored link takes priority. Otherwise a set inspector link gets query parameters for
		// platform, device model and game id, for example "?pid=android_X&gid=…".
		if (PlayerPrefs.HasKey("reviewUsLink")) {
			reviewUsLink = PlayerPrefs.GetString("reviewUsLink");
		} else if (reviewUsLink != String.Empty) {
			string platform = PlatformChecker.GetPlatform().ToString().ToLower();
			string modelId = SystemInfo.deviceModel;
			reviewUsLink += "?pid="+platform+"_"+modelId+"&gid="+CrossPromotionScript2.gameId;			
		}
    }

    void Update () 
    {
	
	}
	
	private void OnTouchRelease(UnityInputDetectorTouch touch) {
		// An empty link disables the button.
		if (reviewUsLink != String.Empty) {
			Application.OpenURL (reviewUsLink);
		}
	}
}
