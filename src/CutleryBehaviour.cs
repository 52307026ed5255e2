/*
 * Lets the player drag a cutlery piece out of a panda hand and drop it onto its matching shadow. A
 * touch sets the drag flag and, the first time only, moves the piece from the hand holding it to
 * that hand's parent. Update then makes the piece follow the mouse until the button is released.
 * On touch release the SetsManager looks for a free shadow with a matching name whose bounds
 * contain the drop point. A match snaps the piece onto that shadow, and isPlaced blocks any
 * further dragging.
 */
using UnityEngine;

public class CutleryBehaviour : MonoBehaviour {
	public GameObject sparkles;
	public bool isDragged;
	
	private bool isDetached;
	private bool isPlaced;
	private SetsManager shadowCutleryManager;
	private SoundBehavior soundBehavior;

	void Start () {
		shadowCutleryManager = (SetsManager)FindObjectOfType(typeof(SetsManager));
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));

		// Floor index 2 switches the sprite to its Chinese frame; the same floor check picks the
		// chopsticks sound when the piece named Knife is placed.
		if(DataPersistence.getInstance().getLastFloorIndex() == 2) {
			SetToChineseCutlery();
		}
	}

	void Update () {
		if(isDragged && !isPlaced){
			if(Input.GetMouseButton(0))
			{
				doMove();
			}else if(Input.GetMouseButtonUp(0)){
				isDragged = false;
			}
		}
	}

	void OnTouch(UnityInputDetectorTouch t)
	{
		isDragged = true;
		detachFromPandaHand();
	}

	//Opposed to UnityInputDetectorTouch.isAttachedTouch,	
	//this method detaches the cutlery on first collision instead of waiting to for the sprite to be on top. 
	private void detachFromPandaHand(){
		if(!isDetached){
			//iterate trough hands and detach from correct one.
			PandaHandBehaviour[] hands = (PandaHandBehaviour[]) FindObjectsOfType(typeof(PandaHandBehaviour));
			foreach(PandaHandBehaviour hand in hands) {
				//Check if the collided hand was its parent
				if( transform.parent == hand.transform ) {
					isDetached = true;
					transform.parent = hand.transform.parent;
					hand.hideHand();
					break;
				}
			}
		}

	}

	private void doMove()
	{
		Vector3 newPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(newPos.x,newPos.y,transform.position.z);
	}

	/// <summary>
	/// A result of -1 leaves the piece where it was dropped, and because isPlaced stays false it
	/// can be touched and dragged again.
	/// </summary>
	void OnTouchRelease(UnityInputDetectorTouch t)
	{ 
		int indexOfCheck = shadowCutleryManager.CheckCutleryAgainstShadow(this.gameObject.name, this.gameObject.transform.position);
		if( indexOfCheck != -1 )
		{
			Vector3 position = shadowCutleryManager.GetSelectedShadowCutleryPosition(indexOfCheck);
			// Subtracting 1 from the shadow's z puts the piece one unit apart from it along z, and
			// the sparkles two units, so the three do not share a depth.
			this.gameObject.transform.position = new Vector3( position.x, position.y, position.z-1);
			this.gameObject.transform.localRotation = Quaternion.identity;
			isPlaced = true;
			GameObject sparkle = (GameObject)Instantiate(sparkles);
			sparkle.transform.position = new Vector3(position.x , position.y , position.z -2);

			//play audio for this cutlery.
			if(gameObject.name == "Plate") {
				soundBehavior.playClipByType(SoundBehavior.SoundEnum.S042PLATEONTABLE);
			}
			else if(gameObject.name == "Knife") {
				if(DataPersistence.getInstance().getLastFloorIndex() == 2) {
					soundBehavior.playClipByType(SoundBehavior.SoundEnum.S051TABLECHOPSTICKS);
				}
				else {
					soundBehavior.playClipByType(SoundBehavior.SoundEnum.S050TABLEUTENSIL);
				}
			}
			else {
				soundBehavior.playClipByType(SoundBehavior.SoundEnum.S050TABLEUTENSIL);
			}
		}
	}
	
	public bool assertIfPlaced()
	{
		return isPlaced;
	}
	public void SetToChineseCutlery()
	{
		this.gameObject.GetComponent<PackedSprite>().PlayAnim(0,0);
	}
	
}
