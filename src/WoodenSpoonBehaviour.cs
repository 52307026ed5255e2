/*
 * Removes the wooden spoon from the frying scene once the player has dragged it enough, or as soon
 * as the egg is cooked. A touch detaches the spoon from the panda hand and starts a drag. Update
 * moves the spoon with the pointer according to the current state. In FryingState,
 * recordMovingTime adds time only while the pointer keeps moving. In RotatingState, a cooked egg
 * pushes movingTime past the limit. LateUpdate checks the limit every frame and destroys the spoon
 * once it is reached.
 */
using UnityEngine;

public class WoodenSpoonBehaviour : MonoBehaviour 
{

    private enum WoodenSpoonState
    {
        RotatingState = 0,
        FryingState,
    }   
    
    private WoodenSpoonState state;
    private SoundBehavior soundBehaviour;
    private bool isDragged;
    private float movingTime;
    /// <summary>
    /// The spoon is removed once movingTime reaches this value.
    /// </summary>
    private float movingTimeLimit = 1.0f;
    private MainEggBehaviour egg;
    private bool isDetached;
    private Vector3 lastPosition = Vector3.zero;
    
    // Use this for initialization
    void Start() 
    {
        egg = (MainEggBehaviour)GameObject.FindObjectOfType(typeof(MainEggBehaviour));
        soundBehaviour = (SoundBehavior)GameObject.FindObjectOfType(typeof(SoundBehavior));
    }
    
    // Update is called once per frame
    void Update() 
    {

        if (isDragged)
        {
            switch(state)
            {
                case WoodenSpoonState.RotatingState:
                {                    
                    if (Input.GetMouseButton(0))
                    {
                        // Setting movingTime to 2.0 exceeds the 1.0 limit outright, so once the
                        // egg is cooked, any held frame removes the spoon in that frame's
                        // LateUpdate.
                        if (egg.IsEggCooked)
                            movingTime = 2.0f;
                        
                        if(!soundBehaviour.isAudioPlaying()) soundBehaviour.playClipByType(SoundBehavior.SoundEnum.S035FRYEGG);
                        doMove();
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        // Releasing ends the drag. Update then does nothing until the next
                        // OnTouch.
                        isDragged = false;
                        soundBehaviour.stopClip();
                    }
                    
                    
                    break;
                }
                case WoodenSpoonState.FryingState:
                {
                    if(Input.GetMouseButton(0))
                    {
                        doMove();
                        if(!soundBehaviour.isAudioPlaying()) soundBehaviour.playClipByType(SoundBehavior.SoundEnum.S035FRYEGG);
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        isDragged = false;
                        soundBehaviour.stopClip();
                    }
                    
                    // This call also runs on the release frame, before the next frame stops Update
                    // for this drag.
                    recordMovingTime();
                    break;
                }
            }
        }
    }
    
    void LateUpdate () 
    {
        // The check runs every frame, whether or not the spoon is being dragged.
        if (assertMovingTimeReached())
        {
            collider.enabled = false;   // disable it because the destroy gameobject does not finish when the function assertMovingTimeReached is executed again
            Destroy(gameObject);
        }
    }
    
    private void OnTouch(UnityInputDetectorTouch t)
    {
        isDragged = true;
        detachFromPandaHand();
    }
    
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
        
        transform.position = new Vector3(worldPoint.x, worldPoint.y, transform.position.z);
    }
    
    private void recordMovingTime()
    {
        Debug.Log("Checking!");
        // A zero lastPosition means unset, so the first call only records a start point and adds
        // no time.
        if (lastPosition == Vector3.zero)
        {
            lastPosition = Camera.main.ScreenToWorldPoint( Input.mousePosition );
        }
        
        Vector3 currentPosition = Camera.main.ScreenToWorldPoint( Input.mousePosition );
        // Time is added only on frames where the pointer is more than 0.2 units from the last
        // counted point, and it adds that frame's deltaTime. Smaller moves leave lastPosition in
        // place, so they accumulate until they pass 0.2. At 60 fps, about 60 such frames reach the
        // 1.0 limit.
        if (Vector3.Distance(lastPosition, currentPosition) > 0.2f)
        {
            lastPosition = currentPosition;
            movingTime += Time.deltaTime;
            Debug.Log("movingTime: " + movingTime);
        }        
    }
    
    private bool assertMovingTimeReached()
    {
        bool status = false;
        if (movingTime >= movingTimeLimit)
        {
            status = true;
            
        }
        return status;
    }
    

}
