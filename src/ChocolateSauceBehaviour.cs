/*
 * Spreads chocolate sauce on the toast while the player drags the sauce bottle, and reports when
 * the toast counts as covered. The first touch lifts the bottle off the panda hand and plays its
 * open animation. While the button is held, the bottle follows the pointer and spillSauce may
 * place a drop at the lid. The chocoSauceDrops list is the state everything depends on. It spaces
 * new drops, and its count decides coverage, which Game9ManagerScript also polls to end the game.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChocolateSauceBehaviour : MonoBehaviour 
{

    public GameObject chocoSauceDropPrefab;
    
    private Transform chocoLid;

    private bool isDragged;
    private List<GameObject> chocoSauceDrops = new List<GameObject>();
    private ToastedBreadBehaviour toast;
    private bool isCovered;
    private Vector3 lastPosition = Vector3.zero;
    private SoundBehavior soundBehavior;
    private bool isDetached;
    
    void Start()
    {
        toast = (ToastedBreadBehaviour)GameObject.FindObjectOfType(typeof(ToastedBreadBehaviour));
        chocoLid = transform.FindChild("ChocoLid");
        soundBehavior = (SoundBehavior)GameObject.FindObjectOfType(typeof(SoundBehavior));
    }
    
    void Update()
    {
        if (isDragged && !isCovered)
        {
            if (Input.GetMouseButton(0))
            {
                moveChocoSauce();
                spillSauce();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                isDragged = false;
                // Resetting lastPosition to zero means "no previous point". The next drag then
                // starts measuring from the lid instead of from where this drag ended.
                lastPosition = Vector3.zero;
                soundBehavior.stopClip();
            }
        }
        
        // This check runs every frame, even with no drag. isCovered makes the sound stop only
        // once.
        if (assertToastCovered() && isCovered == false)
        {
            soundBehavior.stopClip();
            isCovered = true;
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
            // Only the first PandaHandBehaviour found is checked. If the bottle is not under that
            // hand, nothing changes and the detach is retried on the next touch.
            PandaHandBehaviour pandaHand = (PandaHandBehaviour)GameObject.FindObjectOfType(typeof(PandaHandBehaviour));
            if (transform.parent == pandaHand.transform)
            {
                isDetached = true;
                transform.parent = pandaHand.transform.parent;

                showChocoSauceOpen(true);                
                pandaHand.hideHand();
            }
        }
    }
    
    private void showChocoSauceOpen(bool open)
    {
        if(open)
        {
            GetComponent<PackedSprite>().DoAnim(0);
        }
        else
        {
            GetComponent<PackedSprite>().RevertToStatic();
        }
    }
    
    public bool assertToastCovered()
    {
        bool status = false;
        // The toast counts as covered at 41 or more drops. With exactly 40 drops this still
        // returns false.
        if (chocoSauceDrops.Count > 40)
            status = true;
        return status;
    }
    
    private void moveChocoSauce()
    {
        Vector3 worldPoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        
        transform.position = new Vector3(worldPoint.x, worldPoint.y, transform.position.z);
    }
    
    private void spillSauce()
    {
        if (lastPosition == Vector3.zero)
        {
            lastPosition = chocoLid.position;
        }
        
        Vector3 currentPosition = chocoLid.position;
        // A drop is tried only after the lid has moved more than 0.03 from the last accepted
        // point. For example, a lid at x 0.02 adds nothing, while one at x 0.04 passes.
        // lastPosition then updates even if the spot turns out to be invalid.
        if (Vector3.Distance(lastPosition, currentPosition) > 0.03f)
        {
            lastPosition = currentPosition;
            // The drop takes the prefab's z rather than the lid's, so all drops sit at the same
            // depth.
            Vector3 droppingPosition = new Vector3(currentPosition.x, currentPosition.y, chocoSauceDropPrefab.transform.position.z);
            if (isPositionValid(droppingPosition))
            {   
                GameObject chocoSauceDrop = (GameObject)Instantiate(chocoSauceDropPrefab, droppingPosition, chocoSauceDropPrefab.transform.rotation);
                // Drops are parented to the toast so they stay attached to it.
                chocoSauceDrop.transform.parent = toast.transform;
                // Each drop grows over half a second, starting from 0.1 of its x and y scale.
                iTween.ScaleFrom( chocoSauceDrop, new Vector3(0.1f,0.1f,1), 0.5f);
                chocoSauceDrops.Add( chocoSauceDrop );

                if( !soundBehavior.isAudioPlaying() )
                   soundBehavior.playClipByType( SoundBehavior.SoundEnum.S002SPREADINGSAUCE );
            }
        }
    }
    
    private bool isPositionValid(Vector3 position)
    {
        bool status = false;
        // The point is moved to the toast's z before testing, because Bounds.Contains checks all
        // three axes.
        bool isOverToast = toast.assertPointOnToast( new Vector3(position.x, position.y, toast.transform.position.z) );
        if (isOverToast && isOverlapping(position) == false)
        {
            status = true;
        }
        
        return status;
    }
    
    private bool isOverlapping(Vector3 position)
    {
        bool status = false;
        foreach (GameObject chocoDrop in chocoSauceDrops)
        {
            // Every existing drop is checked. A point closer than 0.8 to any of them is rejected,
            // which keeps drops at least 0.8 apart.
            if (Vector3.Distance(chocoDrop.transform.position, position) < 0.8f)
            {
                status = true;
                break;
            }
        }
        return status;
    }
     
}
