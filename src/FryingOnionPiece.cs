using UnityEngine;

public class FryingOnionPiece : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RandomizeRotation() {
		// A random angle about z.
		transform.localRotation = Quaternion.Euler (0,0,Random.Range (1f, 300f));
	}

	public void showOilBubble(){
		OilBubbleBehaviour[] oilBubbles = GetComponentsInChildren<OilBubbleBehaviour> ();
		int bubbleCount = oilBubbles.Length;
		// Picks one bubble index from 0 to count minus 1; a piece without bubble children would
		// fail on the array index.
		int chosenBubble = Mathf2.BetterRandomInt (0, bubbleCount - 1);
		oilBubbles [chosenBubble].activateBubble ();
	}

	public void SetOnionPieceToDone() {
		GetComponent<PackedSprite> ().PlayAnim (0, 0);
	}
}
