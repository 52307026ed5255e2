/*
 * Counts its child detail pieces at Start and keeps their colliders off until activateDetailsSet
 * is called. Each placed piece lowers the count, and isDetailsSetEmpty reports when it reaches
 * zero. Requests for a piece's matching detail are passed to the GingerCookieBehaviour on the
 * assigned gingerCookie object.
 */
using UnityEngine;

public class DetailsSetBehaviour : MonoBehaviour {

	public GameObject gingerCookie;
	private DetailBehaviour[] details;

	private int detailsNumber;

	void Start () {
		details = GetComponentsInChildren<DetailBehaviour>();
		detailsNumber = details.Length;
		setDetailCollidersEnabled(false);
	}
	
	void Update () {
	}
	
	public bool isDetailsSetEmpty() {
		bool isEmpty = false;
		if(detailsNumber == 0) {
			isEmpty = true;
		}

		return isEmpty;
	}

	public void decreaseDetailsNumber() {
		detailsNumber--;
	}

	public GingerCookieDetailBehaviour[] getCorrespondingDetail(int detailId) {
		GingerCookieBehaviour gingerBehaviour = gingerCookie.GetComponent<GingerCookieBehaviour>();
		return gingerBehaviour.getDetail(detailId);
	}

	public void activateDetailsSet() {
		setDetailCollidersEnabled(true);
	}
	
	private void setDetailCollidersEnabled(bool colliderEnabled) {
		foreach(DetailBehaviour detail in details) {
			detail.setDetailColliders(colliderEnabled);
		}
	}
}
