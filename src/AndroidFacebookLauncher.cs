/*
 * Opens a URL through an Android VIEW intent and returns whether an activity was started. OpenUrl
 * does nothing on other platforms. On Android it parses the URL into an android.net.Uri and wraps
 * it in a VIEW intent. It then asks the package manager whether any activity can handle that
 * intent, and only then sends it from the activity that UnityPlayer exposes as currentActivity.
 */
using UnityEngine;

public class AndroidFacebookLauncher {

	public static bool OpenUrl(string url) {
		bool returnValue = false;
		// Off Android this returns false without touching the Java bridge classes, which are not
		// available there.
		if (Application.platform == RuntimePlatform.Android) {
			returnValue = StartViewForFacebookAppUrl(url);
		}
		return returnValue;
	}

	private static bool StartViewForFacebookAppUrl(string url) {
		bool startedIntent = false;

		AndroidJavaObject uriObject = CreateUriFromUriString(url);
		AndroidJavaObject viewIntentObject = GetViewForData(uriObject);
		AndroidJavaObject unityPlayerActivityObject = GetUnityPlayerActivity();

		AndroidJavaObject packageManager = unityPlayerActivityObject.Call<AndroidJavaObject>("getPackageManager") ;
		int intentActivitiesSize = GetIntentActivitiesSize(packageManager, viewIntentObject);

		// Android throws ActivityNotFoundException when no activity handles an intent, so this
		// size check turns that case into a false return.
		if (intentActivitiesSize > 0) {
			unityPlayerActivityObject.Call("startActivity", viewIntentObject);

			startedIntent = true;
		}
		return startedIntent;
	}

	private static int GetIntentActivitiesSize(
		AndroidJavaObject packageManager, 
		AndroidJavaObject intentObject) {
		AndroidJavaObject list = packageManager.Call<AndroidJavaObject>(
			"queryIntentActivities", 
			intentObject, 
			0
		);
		int size = list.Call<int>("size");
		return size;
	}

	private static AndroidJavaObject CreateUriFromUriString(string uriString) {
		var uriClass = new AndroidJavaClass("android.net.Uri");
		var uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", uriString);
		return uriObject;
	}

	private static AndroidJavaObject GetViewForData(AndroidJavaObject data) {
		object[] parameters = new object[2] 
		{
			"android.intent.action.VIEW", 
			data
		};
		var viewIntentObject = new AndroidJavaObject("android.content.Intent", parameters);
		return viewIntentObject;
	}

	private static AndroidJavaObject GetUnityPlayerActivity() {
		var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");		
		var currentActivityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		return currentActivityObject;
	}
}
