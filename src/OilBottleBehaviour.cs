/*
 * Drives pouring oil into the wok. The bottle is dragged like the other tools, and releasing it
 * with its cap over the wok surface snaps it into pouring position and plays its pour animation.
 * When that animation completes, a delegate spawns an oil drop that falls 3 units in 0.5 seconds.
 * showOilAdded then removes the drop and reveals the spreading oil. When animation 1 ends, the
 * bottle destroys itself.
 */
using UnityEngine;

public class OilBottleBehaviour : MonoBehaviour
{
	public GameObject oilDropPrefab;

	WokBehaviour wok;
	Transform oilBottleCap;
	FryingOilBehaviour fryingOil;
	SoundBehavior soundBehavior;
	
	bool isDragged;
	bool isFetched;
	bool isDetached;
	
	GameObject oilDrop;
	
	// Use this for initialization
	void Start ()
	{
		soundBehavior = (SoundBehavior)FindObjectOfType (typeof(SoundBehavior));
		wok = (WokBehaviour)FindObjectOfType (typeof(WokBehaviour));
		fryingOil = (FryingOilBehaviour)FindObjectOfType (typeof(FryingOilBehaviour));
		
		oilBottleCap = transform.FindChild ("OilBottleCap");
	}
	
	// Update is called once per frame
	void Update ()
	{	
		if (isDragged) {
			if (Input.GetMouseButton (0)) {
				doMove ();
			} else if (Input.GetMouseButtonUp (0)) {
				isDragged = false;
			}
		}
	}
	
	void OnTouch (UnityInputDetectorTouch t)
	{
		isDragged = true;
		detachFromPandaHand ();
		
		// The pick-up sound plays only on the first touch.
		if (!isFetched) {
			soundBehavior.playClipByType (SoundBehavior.SoundEnum.S001PANDAPAWHANDINTOOL);
			isFetched = true;
		}
	}

	void detachFromPandaHand ()
	{
		if (!isDetached) {
			PandaHandBehaviour[] pandaHands = (PandaHandBehaviour[])FindObjectsOfType (typeof(PandaHandBehaviour));
			foreach (PandaHandBehaviour pandaHand in pandaHands) {
				if (transform.parent == pandaHand.transform) {
					isDetached = true;
					transform.parent = pandaHand.transform.parent;
					pandaHand.hideHand ();
					break;
				}
			}
		}
	}
	
	void doMove ()
	{
		Vector3 mouseWorldPoint = Camera.mainCamera.ScreenToWorldPoint (Input.mousePosition);
		transform.position = new Vector3 (mouseWorldPoint.x, mouseWorldPoint.y, transform.position.z);
	}
	
	void OnTouchReleaseAnywhere (UnityInputDetectorTouch t)
	{
		bool isOverSurface = wok.assertPointOverSurface (oilBottleCap.position);
		if (isOverSurface) {
			Vector3 bottlePosition = wok.getBottlePosition ();
			Vector3 previousPosition = transform.position;
			// Subtracting the cap's local offset puts the cap, not the bottle's pivot, at the
			// wok's bottle position.
			transform.position = new Vector3 (bottlePosition.x, bottlePosition.y, previousPosition.z)
					- oilBottleCap.localPosition;
			
			animateOilBottle ();
		}
	}
	
	void animateOilBottle ()
	{
		// Disabling the collider stops further touches on the bottle once pouring starts.
		GetComponent<Collider>().enabled = false;
		GetComponent<PackedSprite> ().SetAnimCompleteDelegate (new SpriteBase.AnimCompleteDelegate (dropOil));
		GetComponent<PackedSprite> ().PlayAnim (0);
	}

	void dropOil (SpriteRoot spriteRoot)
	{
		// One delegate serves every animation, so the index of the finished animation decides what
		// happens.
		int animIndex = GetComponent<PackedSprite>().GetCurAnim().index;
		
		if (animIndex == 0) {
			createOilDrop ();
		} else if (animIndex == 1) {			
			Destroy (gameObject);
		}
	}
	
	void createOilDrop ()
	{
		oilDrop = (GameObject)Instantiate (oilDropPrefab, oilBottleCap.position, oilDropPrefab.transform.rotation);
		// iTween calls showOilAdded on the bottle rather than on the drop, since the bottle holds
		// the drop reference.
		iTween.MoveBy (oilDrop,
		               iTween.Hash ("amount", new Vector3 (0, -3, 0), "time", 0.5f, "oncomplete", "showOilAdded", 
			"oncompletetarget", gameObject,
			"easetype", iTween.EaseType.easeInCubic)
		);
	}
	
	void showOilAdded ()
	{
		Destroy (oilDrop);
		fryingOil.showSpreadOilAnimation ();
	}
}
