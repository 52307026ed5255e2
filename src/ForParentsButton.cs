using UnityEngine;

public class ForParentsButton : MonoBehaviour {

	private ParentLock parentLock;

	// Use this for initialization
	void Start () {
		// Loads strings for the device language before the lock can be shown.
		LanguageManager.Load(Application.systemLanguage);

		parentLock = UnityObjectHelper.FindObjectByType<ParentLock> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTouchRelease (UnityInputDetectorTouch touch)
	{
		// Opens the parent lock, passing this button's GameObject.
		parentLock.BringParentLock (gameObject);
	}
	
	private void OnParentLockUnlocked ()
	{
	}
}
