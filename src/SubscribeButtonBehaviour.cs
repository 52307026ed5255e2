using UnityEngine;

public class SubscribeButtonBehaviour : MonoBehaviour
{
	public string subscribeLink = string.Empty;

	// Use this for initialization
	void Start ()
	{
		// PlayerPrefs.GetString returns an empty string when the key is missing, so this check
		// always passes.
		if(PlayerPrefs.GetString("subscribeLink")!=null){
			subscribeLink = PlayerPrefs.GetString("subscribeLink");
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	private void OnTouch(UnityInputDetectorTouch t){
		// Nothing opens until a server response has supplied a link.
		if(subscribeLink != string.Empty){
			Application.OpenURL(subscribeLink);
		}
	}
}
