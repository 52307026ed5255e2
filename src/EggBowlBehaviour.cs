/*
 * Lets the player drag a bowl of egg off a panda hand and, if it is released with its edge over
 * the pan, snaps it to a pouring point and plays the pour and splash animations. While the left
 * button is held, the bowl follows the pointer each frame. While the splash sprite animates,
 * Update asks the shared MainEggBehaviour to fill the pan. When the splash finishes, the egg frame
 * advances and the bowl object is destroyed, which FryingEggBehaviour reads as the egg having been
 * poured.
 */
using UnityEngine;

public class EggBowlBehaviour : MonoBehaviour {

	private GameObject splashAnimation;
	private EggPanBehaviour pan;
	private Transform bowlEdge;
	private GameObject pouringEgg;
	private MainEggBehaviour eggs;
	
	private bool isDetached;
	private bool isDragged;
	private SoundBehavior soundBehaviour;
	
	// Use this for initialization
	void Start () {
		pan = (EggPanBehaviour)FindObjectOfType(typeof(EggPanBehaviour));
		eggs = (MainEggBehaviour)FindObjectOfType(typeof(MainEggBehaviour));
		bowlEdge = transform.FindChild("BowlEdge");
		splashAnimation = GameObject.Find("SplashAnimation");
		soundBehaviour = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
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
		
		// Checked every frame, but showEggAdded tests IsFillingPan first, so FillPan runs only on
		// the first frame of the splash.
		if(splashAnimation.GetComponent<PackedSprite>().IsAnimating())
		{
			showEggAdded();
		}
	}
	
	void OnTouch( UnityInputDetectorTouch t ){
		isDragged = true;
		detachFromPandaHand();
	}
	
	/// <summary>
	/// Moving the bowl to the hand's parent keeps its world position but stops it moving with the
	/// hand. isDetached stops the search from repeating on later touches.
	/// </summary>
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
	
	/// <summary>
	/// Only x and y follow the pointer; z is kept so the sprite stays at its own depth.
	/// </summary>
	void doMove()
	{
		Vector3 mousePoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(mousePoint.x, mousePoint.y, transform.position.z);
	}
	
	void OnTouchRelease( UnityInputDetectorTouch t ){
		// The test uses the BowlEdge child, not the bowl's centre, so the rim must be over the
		// pan. A release anywhere else leaves the bowl where it was dropped.
		bool hasPointOverPan = pan.assertPointOverSurface(bowlEdge.position);
		if(hasPointOverPan)
		{
			gameObject.transform.position = GameObject.Find("ScrambleEggManager/PointForEggBowl").transform.position;
			animatePourBowl();
		}
	}
	
	private void animatePourBowl()
	{
		soundBehaviour.playOneShotByType(SoundBehavior.SoundEnum.S034EGGINFRYINGPAN);
		// With the collider off, the bowl takes no more touches while it pours.
		collider.enabled = false;
		GetComponent<PackedSprite>().PlayAnim(0,0);
		GameObject pouringAnimation = GameObject.Find("PouringAnimation");
			// When the splash completes, DeleteGameObject advances the egg frame and destroys the
			// bowl.
			splashAnimation.GetComponent<PackedSprite>().SetAnimCompleteDelegate(DeleteGameObject);
			splashAnimation.GetComponent<PackedSprite>().Hide(false);
			splashAnimation.GetComponent<PackedSprite>().PlayAnim(0);
		
		pouringAnimation.GetComponent<PackedSprite>().Hide(false);
		pouringAnimation.GetComponent<PackedSprite>().PlayAnim(0);
	}
	
	private void DeleteGameObject(SpriteRoot spriteRoot)
	{
		eggs.SetMainEggIndex();
		Object.Destroy(this.gameObject);
	}
	
	private void showEggAdded()
	{
		if(!eggs.IsFillingPan)
		{
			eggs.FillPan();
		}
	}
}
