/*
 * Makes a cookie decoration piece draggable. A touch starts a drag that steers its rigidbody
 * toward the pointer. On release it checks whether it lies within 2 units of a matching ginger
 * cookie detail that is still hidden. On a match it reveals that detail, tells its
 * DetailsSetBehaviour parent that one fewer piece remains, and destroys itself. The parent turns
 * on or off the colliders gathered here.
 */
using UnityEngine;

public class DetailBehaviour : MonoBehaviour {

	public int detailId;

	private bool isDragged;
	
	private SoundBehavior soundBehavior;
	private DetailsSetBehaviour detailsSet;
	private GingerCookieDetailBehaviour[] correspondingDetail;
	private Collider[] detailColliders;
	private Vector3 touchDistance;

	/// <summary>
	/// Colliders are gathered in Awake because the parent set's Start turns them off, and every
	/// Awake runs before any Start.
	/// </summary>
	void Awake() {
		detailColliders = GetComponentsInChildren<Collider>();
	}

	void Start () {
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
		detailsSet = transform.parent.GetComponent<DetailsSetBehaviour>();
		init();
	}

	void init() {
		correspondingDetail = detailsSet.getCorrespondingDetail(detailId);
	}
	
	void Update () {
		if(isDragged && Input.GetMouseButton(0)) {
			doMove();
		}
	}

	void showCorrespondingDetail() {
		if(checkProperPosition()) {
			soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S011SPARKLESTAR);

			detailsSet.decreaseDetailsNumber();
			Destroy(gameObject);
		}
	}

	void OnTouch(UnityInputDetectorTouch touch) {
		isDragged = true;
		calculateTouchDistance();
		soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S004PICKUPINGREDIENTS);
	}

	void OnTouchReleaseAnywhere(UnityInputDetectorTouch touch) {
		// The position check runs whether or not this piece was dragged. Destroy takes effect at
		// frame end, so the release sound below can still play.
		showCorrespondingDetail();

		if(isDragged) {
			isDragged = false;
			soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S005PLACEINGREDIENTS);
		} 
	}

	void calculateTouchDistance() {
		Vector3 mouseDestination = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		Vector3 mouseDestinationWithObjectPosition = new Vector3(mouseDestination.x, mouseDestination.y, transform.position.z);
		// This offset from the pointer to the centre keeps the grab point under the finger instead
		// of snapping the centre to it.
		touchDistance = (transform.position - mouseDestinationWithObjectPosition);
	}

	void doMove() {
		Vector3 mouseDestination = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		Vector3 mouseDestinationWithObjectPosition = new Vector3(mouseDestination.x, mouseDestination.y, transform.position.z);
		Vector3 destination = mouseDestinationWithObjectPosition + touchDistance;

		Vector3 direction = destination - transform.position;
		// Turns the gap into a velocity. For example, a 0.5 unit gap at deltaTime 0.02 gives 25
		// units per second, which is then capped at 20.
		direction *= (1/Time.deltaTime);
		float speed = direction.magnitude;
		direction.Normalize();
		direction *= Mathf.Min(speed, 20);

		rigidbody.velocity = direction;
	}

	bool checkProperPosition() {
		bool checkOk = false;
		Vector3 detailPosition = transform.position;
		foreach(GingerCookieDetailBehaviour detail in correspondingDetail) {
			if(!detail.isVisible()) {
				Vector3 detailDestination = new Vector3(detail.transform.position.x, detail.transform.position.y, detailPosition.z);
				float distance = Vector3.Distance(detailPosition, detailDestination);
				if(distance <= 2f) {
					checkOk = true;
					detail.setVisible(true);
					break;
				}
			}
		}

		return checkOk;
	}

	public void setDetailColliders(bool collidersEnabled) {
		foreach(Collider collider in detailColliders) {
			collider.enabled = collidersEnabled;
		}
	}
}
