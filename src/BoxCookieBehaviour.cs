/*
 * Shows or hides every renderer of a cookie, starts hidden, and reads visibility from the object's
 * own renderer, which setVisibility also sets.
 */
using UnityEngine;

public class BoxCookieBehaviour : MonoBehaviour {

	public int id;

	void Start () {
		setVisibility(false);
	}
	
	void Update () {
	}

	public void setVisibility(bool visible) {
		Renderer[] cookiePieces = GetComponentsInChildren<Renderer>();
		foreach(Renderer piece in cookiePieces) {
			piece.enabled = visible;
		}
	}

	public bool isVisible() {
		return renderer.enabled;
	}
}
