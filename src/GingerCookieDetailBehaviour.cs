using UnityEngine;

/// <summary>
/// One decoration sprite on a cookie; being visible means it has been placed.
/// </summary>
public class GingerCookieDetailBehaviour : MonoBehaviour {

	//--
	//Attributes
	//--
	//configurable attributes
	public int detailId;

	//cached attributes
	SoundBehavior soundBehavior;

	//--
	//MonoBehaviour methods
	//--

	// Use this for initialization
	void Start () {
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
	}

	// Update is called once per frame
	void Update () {
	}

	//--
	//Own methods
	//--

	//
	// Call this method to set the visibility of this detailSprite.
	//
	public void setVisible(bool visible) {
		// Visibility is only the renderer flag, and isVisible reads the same flag back.
		renderer.enabled = visible;

		if(visible) {
			showSparks();
		}
	}

	//
	//Call this to check if this detailSprite is visible.
	//
	public bool isVisible() {
		return renderer.enabled;
	}

	//shows sparks when the cookie detail has been replaced
	private void showSparks() {
		// Relies on the detail being a direct child of a GingerCookieBehaviour, whose cookieSparks
		// prefab is used.
		GingerCookieBehaviour gingerCookie = transform.parent.GetComponent<GingerCookieBehaviour>();
		// The z offset of -2 puts the sparks in front of the cookie.
		Vector3 position = transform.position + new Vector3(0.0f,0.0f,-2.0f );
		Instantiate(gingerCookie.cookieSparks,position,transform.rotation);
	}

}
