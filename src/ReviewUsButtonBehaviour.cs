using UnityEngine;

public class ReviewUsButtonBehaviour : MonoBehaviour
{
	public string reviewUsLink = string.Empty;

	// Use this for initialization
	void Start ()
	{
		// PlayerPrefs.GetString returns an empty string when the key is missing, so this check
		// always passes.
		if(PlayerPrefs.GetString("reviewUsLink")!=null){
			reviewUsLink = PlayerPrefs.GetString("reviewUsLink");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	private void OnTouch(UnityInputDetectorTouch t){
		// Nothing opens until a server response has supplied a link.
		if(reviewUsLink != string.Empty){
			Application.OpenURL(reviewUsLink);
		}
	}
}
