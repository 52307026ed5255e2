/*
 * Drives the toaster lever through its stages: waiting for the bread, pulled down by the player,
 * toasting, and popped up. Update dispatches on the state. WaitingForBread waits for
 * BreadBehaviour.InToaster, and LeverActive lets a touch drag the lever down. Toasting counts
 * frames to step the animation and smoke. PopUpToast finishes the cycle and resets the bread, and
 * an iTween callback sets the flag that Game9ManagerScript reads through IsCompleted.
 */
using UnityEngine;

public class ToasterLeverBehaviour : MonoBehaviour 
{
    private enum ToasterState
    {
        WaitingForBread = 0,
        LeverActive,
        Toasting,
        Completed,
    }
    
    public AudioClip toastingClip;
    
    private float maxYPos;
    private float minYPos;
    
    private bool isDragged;
    private BreadBehaviour bread;
    private bool isToasted;
    private int toastingCount;
    private ToasterState state;
    private GameObject toastingAnimation;
    private int animationIndex = 1;
    private CompletedEffectBehaviour completedEffect;
    private GameObject smokeEffect;
    private SoundBehavior soundBehavior;
    
    void Start()
    {
        // The resting height is read at start, so the lever must be at its top when the scene
        // loads.
        maxYPos = gameObject.transform.position.y;
        // maxYPos is the lever's resting height; the drag keeps it strictly between that and -6.8.
        minYPos = -6.8f;
        
        bread = GameObject.Find("Bread").GetComponent<BreadBehaviour>();
        toastingAnimation = GameObject.Find("ToastingAnimation");
        completedEffect = GameObject.Find("ToastGame/CompletedEffect").GetComponent<CompletedEffectBehaviour>();
        smokeEffect = GameObject.Find("Smoke");
        soundBehavior = (SoundBehavior)GameObject.FindObjectOfType(typeof(SoundBehavior));
        // The toasting loop plays through this object's own AudioSource, separate from
        // SoundBehavior's clips.
        audio.clip = toastingClip;
    }
    
    
    // Update is called once per frame
    void Update() 
    {
        switch (state)
        {
            case ToasterState.WaitingForBread:
            {
                // A touch before the bread is in sets isDragged, but MoveLever only runs from
                // LeverActive onward.
                if (bread.InToaster)
                {
                    state = ToasterState.LeverActive;
                }
                break;
            }
            case ToasterState.LeverActive:
            {
                MoveLever();
                break;
            }
            case ToasterState.Toasting:
            {
                Toasting();
                break;
            }
            case ToasterState.Completed:
            {
                break;
            }
        }
    }
    
    
    private void OnTouch(UnityInputDetectorTouch t)
    {
        isDragged = true;
    }
    
    private void MoveLever()
    {
        if (isDragged)
        {
            if (Input.GetMouseButton(0))
            {
                doMove();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                isDragged = false;
            }
        }

    }
    
    private void doMove()
    {
        Vector3 worldPoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        
        if( !soundBehavior.isAudioPlaying() )
            soundBehavior.playClipByType(SoundBehavior.SoundEnum.S037PUSHBUTTON);
        
        // Pointer heights outside the open range leave the lever where it is; they are not clamped
        // to the limit.
        if (worldPoint.y < maxYPos && worldPoint.y > minYPos)
        {
            transform.position = new Vector3 (transform.position.x, worldPoint.y, transform.position.z);
        }
        
        // The lever engages within 2 units of the bottom. With minYPos at -6.8, any y at or below
        // -4.8 triggers it, and the tween covers the rest of the way to -6.8 in 0.2 s.
        if (transform.position.y <= minYPos+2.0f)
        {
            soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S039BUTTONON);
            iTween.MoveTo( gameObject, new Vector3( gameObject.transform.position.x, minYPos, gameObject.transform.position.z), 0.2f);
			// Leaving LeverActive stops MoveLever, so this block runs once. It also stops
			// OnTouchRelease from springing the lever back.
			state = ToasterState.Toasting;
            toastingAnimation.GetComponent<PackedSprite>().PlayAnim( 0, 1 );
        }
        
    }

    private void OnTouchRelease (UnityInputDetectorTouch t) 
    {
        if (state == ToasterState.LeverActive)
        {
            soundBehavior.playOneShotByType( SoundBehavior.SoundEnum.S038BUTTONJUMPBACK );            
            // A release before the lever engages tweens it back to its resting height.
            iTween.MoveTo( gameObject, new Vector3( transform.position.x, maxYPos, transform.position.z), 0.2f);
        }
    }
    
    private void Toasting()
    {
        if (!audio.isPlaying)
            audio.Play();
        
        // toastingCount counts Update calls, so stage timing depends on frame rate. animationIndex
        // starts at 1. After about 61 frames the smoke starts, frame 1 plays and the index becomes
        // 2. After another 61 frames, frame 2 plays and the index becomes 3. The next time, the
        // toast pops.
        if (toastingCount > 60)
        {
            if (animationIndex == 1)
            {
                // The smoke keeps emitting until Game9ManagerScript calls TurnOffSmoke.
                smokeEffect.GetComponent<ParticleEmitter>().emit = true;
            }
            if (animationIndex == 3)
            {
                PopUpToast();
                // Completed does nothing in Update, so PopUpToast runs once.
                state = ToasterState.Completed;
            }
            else
            {
                toastingAnimation.GetComponent<PackedSprite>().PlayAnim( 0, animationIndex );
                toastingCount = 0;
                animationIndex++;
            }
        }
        
        toastingCount++;
    }
    
    private void PopUpToast()
    {
        audio.Stop();
        soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S041FINISHJUMP);
        bread.SetBreadToToasted();
        toastingAnimation.GetComponent<PackedSprite>().PlayAnim( 0, 1 );                
        // The Hash form lets iTween call SetIsToasted when the move ends. IsCompleted therefore
        // turns true only after the lever is back up, not when the toast pops.
        iTween.MoveTo( gameObject, iTween.Hash("position", new Vector3( transform.position.x, maxYPos, transform.position.z), 
                                      "time", 0.2f,
                                       "onComplete", "SetIsToasted") );
        completedEffect.startEffect();
    }
    
    private void SetIsToasted()
    {
        toastingAnimation.GetComponent<PackedSprite>().RevertToStatic();
        isToasted = true;
    }
    
    public bool IsCompleted()
    {
        return isToasted;
    }
    
    public void TurnOffSmoke()
    {
        smokeEffect.GetComponent<ParticleEmitter>().emit = false;
    }
 
     
}
