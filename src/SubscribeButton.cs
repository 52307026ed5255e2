/*
 * Opens a subscribe link when a touch is released on the button, preferring a link stored in
 * PlayerPrefs over the inspector value and doing nothing while the link is empty; SetText changes
 * its label.
 */
using System;
using UnityEngine;

public class SubscribeButton : MonoBehaviour {
	
	private tk2dMultiFontTextMesh text;
	
	public string subscribeLink = String.Empty;
	
    void Start ()
    {
		if (PlayerPrefs.HasKey("subscribeLink")) {
			subscribeLink = PlayerPrefs.GetString("subscribeLink");
		}
		text = transform.Find("text").GetComponent<tk2dMultiFontTextMesh>();		
    }

    void Update () 
    {
	
	}
	
	private void OnTouchRelease(UnityInputDetectorTouch t) {
		if (subscribeLink != String.Empty) {
			Application.OpenURL (subscribeLink);
		}
	}
	
	public void SetText(string txt) {
		text.text = txt;
		text.Commit();	
	}
}
