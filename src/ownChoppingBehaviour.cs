/*
 * Each chop shortens the onion sprite through SpriteCutter, moves the attached hand and knife to
 * the new edge and adds a slice. When the remaining fraction falls to limitPercent, the object
 * hides, hands its slice row to the scene object named CutttingOnionManager and destroys itself.
 * With roundChopping on, slices start shrinking once half or less remains.
 */
using UnityEngine;

public class ownChoppingBehaviour : MonoBehaviour {
	private SpriteCutter spriteCutter;
	private ownChopKnifeBehaviour knife;
	private ownChopHandBehaviour hand;
	public bool roundChopping = false;
	private float currentPercent = 1.0f;
	public float chopPercent = 0.05f;
	public float limitPercent = 0.15f;
	public float roundChoppingAfterPercent = 0.5f;
	
	// Use this for initialization
	void Start () {
		spriteCutter = GetComponent<SpriteCutter>();
		knife = FindObjectOfType(typeof(ownChopKnifeBehaviour)) as ownChopKnifeBehaviour;
		hand = FindObjectOfType(typeof(ownChopHandBehaviour)) as ownChopHandBehaviour;
		// Parenting the hand and knife to this object makes them follow it and lets
		// moveHandAndKnife shift them by local offsets.
		attachHandAndKnife();
	}
	
	private void attachHandAndKnife() {
		knife.transform.parent = transform;
		hand.transform.parent = transform;
	}
	
	private void detachHandAndKnife() {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Order matters: the cut and slice happen before completeChopping may destroy this object and
	/// move its slices out, so setRoundChopping leaves a finished onion alone.
	/// </summary>
	public void doChop () {
		showChopping();
		completeChopping();
		setRoundChopping();
	}
	
	private void showChopping() {
		currentPercent -= chopPercent;
		Vector3 previousBounds = GetComponent<MeshFilter>().mesh.bounds.extents;
		spriteCutter.cut(currentPercent);
		Vector3 currentBounds = GetComponent<MeshFilter>().mesh.bounds.extents;
		// Extents are half sizes, so doubling the shrink moves the tools by the full change in
		// size.
		Vector3 boundsDifference = previousBounds - currentBounds;
		moveHandAndKnife(boundsDifference);
		GetComponentInChildren<ownChopSlicesBehaviour>().addSlice();
	}

	private void moveHandAndKnife(Vector3 boundsDifference) {
		if (spriteCutter.doVerticalCut) {
			knife.transform.localPosition = knife.transform.localPosition + (2.0f * boundsDifference);
			hand.transform.localPosition = hand.transform.localPosition + (2.0f * boundsDifference);
		} else {
			knife.transform.localPosition = knife.transform.localPosition - (2.0f * boundsDifference);
			hand.transform.localPosition = hand.transform.localPosition - (2.0f * boundsDifference);
		}
	}
	
	private void completeChopping () {
		// With the defaults, 1.0 falls by 0.05 per chop, so roughly seventeen chops reach 0.15,
		// depending on float rounding.
		if (currentPercent <= limitPercent) {
			renderer.enabled = false;
			detachHandAndKnife();
			Debug.Log("Destroying !!");
			if (GetComponentInChildren<ownChopSlicesBehaviour>() != null) {
				// Moving the slices out first keeps them from being destroyed along with this
				// object's children.
				GetComponentInChildren<ownChopSlicesBehaviour>().gameObject.transform.parent = GameObject.Find("CutttingOnionManager").transform;
			}
			Destroy(this.gameObject);
		}
	}
	
	private void setRoundChopping() {
		if (currentPercent <= roundChoppingAfterPercent && roundChopping && currentPercent > limitPercent) {
			GetComponentInChildren<ownChopSlicesBehaviour>().setGoBack(true);
		}
	}
}
