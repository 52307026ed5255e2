using UnityEngine;

public class ReviewUsButtonBehaviour : MonoBehaviour
{
	public string reviewUsLink = string.Empty;

	// Use this for initialization
	void Start ()
	{
		// A link from the server, when one was saved, replaces the button's own.
		if(PlayerPrefs.HasKey("reviewUsLink")){
			reviewUsLink = PlayerPrefs.GetString("reviewUsLink");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	private void OnTouch(UnityInputDetectorTouch t){
		// Nothing opens while the link is empty.
		if(reviewUsLink != string.Empty){
			Application.OpenURL(reviewUsLink);
		}
	}
}
