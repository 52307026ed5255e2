using UnityEngine;

/// <summary>
/// Cleaning cloth dragged over the table; enough movement switches it to a dirtier animation.
/// </summary>
public class ClothBehaviour : MonoBehaviour {
	public bool isDragged;
	private bool isDetached;
	private Vector3 lastPosition;
	private int dirtyCounter;
	/// <summary>
	/// 20 frames with movement per animation step.
	/// </summary>
	private int dirtyMAX = 20;
	private int clothIndex;

	private SoundBehavior soundBehavior;
	void Start () {
		lastPosition = Vector3.zero;
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
	}
	
	void Update () {
		if(isDragged){

			// Button held: keep following the pointer. Button released: stop dragging and stop the
			// mopping sound.
			if(Input.GetMouseButton(0))
			{
				doMove();
			}
			else if(Input.GetMouseButtonUp(0))
			{ 
				isDragged = false;
				soundBehavior.stopClip();
			}
		}
			
	}

	void OnTouch(UnityInputDetectorTouch t)
	{
		isDragged = true;
		detachFromPandaHand();
	}


	//Opposed to UnityInputDetectorTouch.isAttachedTouch,	
	//this method detaches the cloth on first collision instead of waiting to for the sprite to be on top. 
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
	
		// Only frames where the pointer actually moves count toward dirt and start the sound.
		if(lastPosition != newPos){

			if(!soundBehavior.isAudioPlaying()) {
				soundBehavior.playClipByType(SoundBehavior.SoundEnum.S048MOPPINGTABLE);
			}

			dirtyCounter++;
		}
		lastPosition = newPos;
		
		// After 21 moving frames the counter resets, so with clothIndex capped it keeps resetting
		// without further change.
		if(dirtyCounter > dirtyMAX)
		{
			SwitchClothToNextAnimation();
		}
	}

	public void FinishedWithCloth()
	{
		soundBehavior.stopClip();
		Destroy(gameObject);
	}
	
	private void SwitchClothToNextAnimation()
	{
		// Frames 0 and 1 are played, then the cloth stays on the last one.
		if(clothIndex < 2)
		{
			GetComponent<PackedSprite>().PlayAnim(0,clothIndex);
			clothIndex++;
		}
		dirtyCounter = 0;
	}
}
