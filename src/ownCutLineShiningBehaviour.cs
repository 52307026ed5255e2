using UnityEngine;
public class ownCutLineShiningBehaviour : MonoBehaviour {
	// Use this for initialization
	void Start () {
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hidden at start and shown only when a cut is made.
	/// </summary>
	public void playShiningAnimation() {
		renderer.enabled = true;
		GetComponent<PackedSprite>().PlayAnim(0);
	}
}
