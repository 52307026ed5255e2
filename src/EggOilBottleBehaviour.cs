/*
 * Lets the player drag an oil bottle off a panda hand. If it is released with its cap over the
 * pan, the cap is aligned with the pan's bottle point and the pour animation plays. When animation
 * 0 completes, an oil drop is spawned. The drop tweens down and, on arrival, starts the frying oil
 * spread. When animation 1 completes, the bottle is destroyed, which FryingEggBehaviour reads as
 * the oil having been added.
 */
using UnityEngine;

public class EggOilBottleBehaviour : MonoBehaviour {

	private EggPanBehaviour pan;
	private Transform oilBottleCap;
	private FryingOilBehaviour fryingOil;
	private SoundBehavior soundBehavior;
	public GameObject oilDropPrefab;
	
	private bool isDragged;
	private bool isFetched;
	private bool isDetached;
	private GameObject oilDrop;
	
	
	// Use this for initialization
	void Start () {
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
		pan = (EggPanBehaviour)FindObjectOfType(typeof(EggPanBehaviour));
		fryingOil = (FryingOilBehaviour)FindObjectOfType(typeof(FryingOilBehaviour));
		oilBottleCap = transform.FindChild("OilBottleCap");
	}
	
	// Update is called once per frame
	void Update () {
		if(isDragged)
		{
			if(Input.GetMouseButton(0))
			{
				doMove ();
			}
			else if(Input.GetMouseButtonUp(0))
			{
				isDragged = false;
			}
		}
	}
	
	void OnTouch( UnityInputDetectorTouch t ){
		isDragged = true;
		detachFromPandaHand();
	}
	
	void detachFromPandaHand()
	{
		if(!isDetached)
		{
			PandaHandBehaviour[] pandaHandList = (PandaHandBehaviour[])UnityEngine.Object.FindObjectsOfType(typeof(PandaHandBehaviour));
			
			foreach(PandaHandBehaviour pandaHand in pandaHandList){
				if(transform.parent == pandaHand.transform)
				{
					isDetached = true;
					transform.parent = pandaHand.transform.parent;
					pandaHand.hideHand(); 
					break;
				}
			}
		}	
	}
	
	void doMove()
	{
		Vector3 mousePoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(mousePoint.x, mousePoint.y, transform.position.z);
	}
	
	void OnTouchReleaseAnywhere( UnityInputDetectorTouch t ){
        // drop the oil
		bool hasPointOverPan = pan.assertPointOverSurface(oilBottleCap.position);
        if(hasPointOverPan){
			Vector3 bottlePanPosition = pan.getBottlePosition();
			// Subtracting the cap's local offset puts the cap, not the bottle's pivot, on the
			// bottle point. For example, a point at (2,1) with a cap offset of (0.5,0.8) places
			// the bottle at (1.5,0.2).
			transform.position = new Vector3(bottlePanPosition.x, bottlePanPosition.y, transform.position.z) - oilBottleCap.localPosition;
			animateOilBottle();
		}
    }
	
	void animateOilBottle()
	{
		collider.enabled = false;
		GetComponent<PackedSprite>().SetAnimCompleteDelegate(dropOil);
		GetComponent<PackedSprite>().PlayAnim(0);
	}
	
	void dropOil(SpriteRoot spriteRoot)
	{
		// The same delegate fires for every animation that completes, so the index of the current
		// animation decides what happens.
		int animIndex = GetComponent<PackedSprite>().GetCurAnim().index;
		
		if(animIndex == 0)
		{
		 	createOilDrop();
		}
		
		if(animIndex == 1)
		{
			Object.Destroy(this.gameObject);
		}
	}
	
	void createOilDrop()
	{
		oilDrop = (GameObject)Instantiate(oilDropPrefab, oilBottleCap.position,oilDropPrefab.transform.rotation);
		
		// Moves the drop 3 units down over half a second with cubic ease-in. iTween then calls
		// showOilAdded by name on this bottle's object.
		iTween.MoveBy(oilDrop, 
				iTween.Hash("amount",new Vector3(0,-3,0),
				"time",0.5f,
				"oncomplete","showOilAdded","oncompletetarget",gameObject,
				"easetype",iTween.EaseType.easeInCubic
						)
						);
	}
	
	void showOilAdded()
	{
		// oilDrop holds only the most recent drop.
		Object.Destroy(oilDrop);
		fryingOil.showSpreadOilAnimation();
	}
}
