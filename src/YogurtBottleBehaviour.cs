/*
 * Lets the player drag the yogurt bottle from the panda's hand to the mixer. A touch starts the
 * drag and records the offset between bottle and pointer; on the first successful detach it also
 * reparents the bottle off the holding panda hand and hides that hand. While the mouse button is
 * held, the bottle follows the pointer by that offset. On release over the mixer entrance, it
 * snaps to the mixer's bottle point, rotates 90 degrees to pour, disables its collider and reports
 * pour position.
 */
using UnityEngine;

public class YogurtBottleBehaviour : MonoBehaviour {

    private SoundBehavior soundBehavior;
	private bool isFetched;
    private bool isDragged;
    private MixerBehaviour mixer;
    private bool isInPourPosition;
    private Vector3 touchDistance;
    private bool isDetached;

	// Use this for initialization
	void Start () 
    {
        this.soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
        this.mixer = (MixerBehaviour)FindObjectOfType(typeof(MixerBehaviour));
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(this.isDragged)
        {
		    if(Input.GetMouseButton(0))
            {
			    this.doMove();
            }
            else if(Input.GetMouseButtonUp(0))
            {
                this.isDragged = false;
                // A release outside the entrance leaves the bottle where it was dropped, and
                // isInPourPosition stays false.
                this.placeInPourPosition();
            }
	    }
	}

    private void placeInPourPosition()
    {
        bool canBeInPourPosition = this.mixer.assertPointOverEntrance(this.transform.position);

        if(canBeInPourPosition)
        {
            this.soundBehavior.playClipByType(SoundBehavior.SoundEnum.S023POURLIQUID);
            Vector3 rotatePoint = this.mixer.getYogurtBottlePoint();
            this.transform.position = rotatePoint;

            // Rotate to pour
            this.transform.Rotate(new Vector3(0, 0, 90));
            this.collider.enabled = false;
            this.isInPourPosition = true;
        }
    }

    public bool getIsInPourPosition()
    {
        return this.isInPourPosition;
    }

	private void OnTouch(UnityInputDetectorTouch t)
	{
        this.isDragged = true;
        this.calculateTouchDistance();
        this.detachFromPandaHand();

		if(!this.isFetched)
        {
			this.soundBehavior.playClipByType(SoundBehavior.SoundEnum.S001PANDAPAWHANDINTOOL);
        }
    }

    private void calculateTouchDistance()
    {
        Vector3 clickPosition = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        // Using the bottle's own z keeps the offset in x and y only; e.g. a bottle at (2,1,5) and
        // a pointer at (1.5,1) give (0.5,0,0), so the grab point stays under the pointer.
        Vector3 touchPosition = new Vector3(clickPosition.x, clickPosition.y, this.transform.position.z);
        this.touchDistance = this.transform.position - touchPosition;
    }

    private void detachFromPandaHand()
    {
        if(!this.isDetached)
        {
            PandaHandBehaviour[] pandaHands = (PandaHandBehaviour[])FindObjectsOfType(typeof(PandaHandBehaviour));
            foreach(PandaHandBehaviour pandaHand in pandaHands)
            {
                // Only the hand that is the bottle's direct parent is hidden. If none matches,
                // isDetached stays false and the search repeats on the next touch.
                if(this.transform.parent == pandaHand.transform)
                {
                    this.isDetached = true;
                    this.transform.parent = pandaHand.transform.parent;
                    pandaHand.hideHand();
                    break;
                }
            }
        }  
    }

    private void doMove()
    {
			// Calculate touch coordinates
			Vector3 clickPosition = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);

			// Move coordinates associated with the inventory item(yogurtBottle) 
			this.transform.position = new Vector3(clickPosition.x, clickPosition.y, this.transform.position.z) + this.touchDistance;
    }
}
