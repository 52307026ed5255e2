/*
 * Lets the player drag a bread slice with the mouse and drop it into the toaster, then switches it
 * to its toasted look on request. A touch starts the drag and, the first time, moves the bread off
 * the panda hand that holds it. Update makes the slice follow the pointer while the button is
 * held. On release, a position test decides whether the slice drops into the toaster. InToaster,
 * read by the toaster lever, ends all dragging from then on.
 */
using UnityEngine;

public class BreadBehaviour : MonoBehaviour 
{
    public bool isDragged;
    
    private bool isDetached;
    private GameObject toaster;
    private SoundBehavior soundBehavior;
    
    public bool InToaster
    {
        get;
        private set;
    }
    
    void Start()
    {
        toaster = GameObject.Find("ToasterBottom");  
        soundBehavior = (SoundBehavior)GameObject.FindObjectOfType(typeof(SoundBehavior));
        InToaster = false;
    }
    
    void Update()
    {
        // No shown code sets InToaster back to false, so once the bread is in the toaster it can
        // no longer be dragged.
        if (isDragged && !InToaster)
        {
            if (Input.GetMouseButton(0))
            {
                doMove();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // Releasing the button ends the drag. Only a new OnTouch starts another one.
                isDragged = false;
            }
        }
    } 
    
    private void OnTouch(UnityInputDetectorTouch t)
    {
        isDragged = true;
        detachFromPandaHand();
    }
    
    
    /// <summary>
    /// If the bread is not under any panda hand, isDetached stays false and the search runs again
    /// on the next touch.
    /// </summary>
    private void detachFromPandaHand()
    {
        if (isDetached == false)
        {
            PandaHandBehaviour[] pandaHands = (PandaHandBehaviour[])GameObject.FindObjectsOfType(typeof(PandaHandBehaviour));
            foreach (PandaHandBehaviour pandaHand in pandaHands)
            {
                if (transform.parent == pandaHand.transform)
                {
                    isDetached = true;
                    // The bread is moved up to the hand's parent, so hiding the hand does not take
                    // the bread with it.
                    transform.parent = pandaHand.transform.parent;
                    pandaHand.hideHand();
                    break;                
                }
            }        
        }
    }
    
    
    private void doMove()
    {
        Vector3 worldPoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        
        // Only x and y follow the pointer. The slice keeps its own z depth.
        transform.position = new Vector3(worldPoint.x, worldPoint.y, transform.position.z);
    } 

    private void OnTouchRelease (UnityInputDetectorTouch t) 
    {
        if (InToaster == false)
        {
            // The drop counts only when the slice is strictly inside the toaster collider's x span
            // and above y = 4. For example, with bounds x from -2 to 2, a release at (1, 5) goes
            // in, but one at (1, 3) does not.
            if ( transform.position.x > toaster.collider.bounds.min.x && transform.position.x < toaster.collider.bounds.max.x &&
                transform.position.y > 4)
            {        
                PutBreadInToaster();
            }
        }
    }
    
    private void PutBreadInToaster()
    {
        soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S036BREADINTOASTER);
        
        // x is set just left of the toaster's centre and z matches the toaster. y is kept, so
        // gravity drops the slice in from where it was released.
        transform.position = new Vector3( toaster.transform.position.x-0.05f, transform.position.y, toaster.transform.position.z);
        transform.rotation = new Quaternion( 0, 0, 0, 0);
        rigidbody.useGravity = true;
        InToaster = true;
    }
    
    public void SetBreadToToasted()
    {
        GetComponent<PackedSprite>().PlayAnim( 0, 0 );
        // Gravity, the collider and velocity are all switched off before the animation plays, so
        // physics no longer moves the slice.
        rigidbody.useGravity = false;
        collider.enabled = false;
        rigidbody.velocity = new Vector3( 0, 0, 0);
        GetComponent<Animation>().Play();
    }
    
    
    
     
}
