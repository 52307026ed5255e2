using UnityEngine;

/// <summary>
/// Turns the child colliders that frame the decorating area on and off together.
/// </summary>
public class GingerCookieBordersBehaviour : MonoBehaviour {

	//cached attributes
	private BoxCollider[] borderColliders;

	//--
	//MonoBehaviour methods
	//--

	// Use this for initialization
	void Start () {
		// Collected in Start, so enabling or disabling before this frame would hit a null array.
		borderColliders = GetComponentsInChildren<BoxCollider>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	//--
	//Own methods
	//--

	public void enableBorders() {
		setBorderColliders(true);
	}

	public void disableBorders() {
		setBorderColliders(false);
	}

	private void setBorderColliders(bool collidersEnabled) {
		foreach(BoxCollider collider in borderColliders) {
			collider.enabled = collidersEnabled;
		}
	}
	
}
