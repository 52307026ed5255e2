using UnityEngine;

public class SubscribeButtonBehaviour : MonoBehaviour
{
	public string subscribeLink = string.Empty;

	// Use this for initialization
	void Start ()
	{
		// A link from the server, when one was saved, replaces the button's own.
		if(PlayerPrefs.HasKey("subscribeLink")){
			subscribeLink = PlayerPrefs.GetString("subscribeLink");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	private void OnTouch(UnityInputDetectorTouch t){
		// Nothing opens while the link is empty.
		if(subscribeLink != string.Empty){
			Application.OpenURL(subscribeLink);
		}
	}
}
