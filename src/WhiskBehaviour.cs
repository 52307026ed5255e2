/*
 * Lets the player drag a whisk into the bowl and stir the eggs in circles until EggsBehaviour
 * reports them done. In FreeHand the whisk follows the pointer. Once its WhiskPoint child is over
 * the bowl surface, it changes sprite and switches to InBowl. In InBowl, Stir turns the pointer's
 * angle around the eggs into a whisk position on a circle and an egg rotation. Each run of held
 * frames longer than stirMAX advances both the egg image and the whisk image. When the eggs are
 * done, a sparkle plays and RemoveWhisk is scheduled 2 seconds later.
 */
using UnityEngine;


public class WhiskBehaviour : MonoBehaviour 
{
    private enum WhiskStates
    {
        FreeHand = 0,
        InBowl,
        Finished,
    }  
    
    private WhiskStates state;
    private SoundBehavior soundBehaviour;
    public bool isDragged;
    
    private bool isDetached;
    private PreBowlBehaviour bowl;
    private GameObject eggs;
   
    private Transform midWhiskPoint;
    private int whiskIndex;
    private float whiskOffset;
    
    public int stirMAX = 50; //how many stir to stir the eggs
    private int stirCount; //currently stir count
	
	public bool InBowl; //Only for tutorial!
	
	private Vector3 mousePos; //mouse position
	private float degree; //the angle of mousePos and startPos
    
    
    // Use this for initialization
    void Start() 
    {
        bowl = (PreBowlBehaviour)GameObject.FindObjectOfType(typeof(PreBowlBehaviour));
        soundBehaviour = (SoundBehavior)GameObject.FindObjectOfType(typeof(SoundBehavior));
        midWhiskPoint = transform.FindChild("WhiskPoint");
        eggs = GameObject.Find("Bowl/Eggs");
        // whiskOffset is half the rendered width minus 1. For example, a whisk 6 units wide gives
        // an x offset of 2, which is added to the stirring circle.
        whiskOffset = (gameObject.renderer.bounds.size.x/2) - 1;
    }
    
    // Update is called once per frame
    void Update() 
    {
        switch(state)
        {
            case WhiskStates.FreeHand:
            {
                // In FreeHand, releasing the button does not clear isDragged, so the whisk follows
                // again whenever the button is held.
                if (Input.GetMouseButton(0) && isDragged)
                {
                    doMove();
                }
                break;
            }
            case WhiskStates.InBowl:
            {
		        Stir();
                if (eggs.GetComponent<EggsBehaviour>().EggsAreDone)
                {
                    soundBehaviour.stopClip();
                    soundBehaviour.playClipByType(SoundBehavior.SoundEnum.S011SPARKLESTAR);
                    Invoke("RemoveWhisk", 2.0f);
                    // Finished does no work, so the done check and the Invoke run once.
                    state = WhiskStates.Finished;
                }
                break;
            }
            case WhiskStates.Finished:
            {
                break;
            }
        }
    }
    
    private void OnTouch(UnityInputDetectorTouch t)
    {
        Debug.Log("Touched");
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
                    // The whisk is turned -270 degrees on z once, at the moment it leaves the
                    // hand.
                    transform.Rotate(new Vector3(0, 0, -270));
                    break;                
                }
            }        
        }
    }
    
    private void doMove()
    {        
        // The bowl test uses WhiskPoint's position from before this frame's move, so entering the
        // bowl lags the pointer by one frame.
        bool isOverBowl = bowl.assertPointOverSurface(midWhiskPoint.position);
        
        Vector3 worldPoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        
        transform.position = new Vector3(worldPoint.x, worldPoint.y, transform.position.z);
        
        if (isOverBowl)
        {
            // The first call raises whiskIndex from 0 to 1. Each later call from Stir shows the
            // next sprite frame.
            ChangeWhisk();
            state = WhiskStates.InBowl;

        }
    }
  
    
 	//Stir the sauce
	private void Stir()
	{
        if (Input.GetMouseButton(0))
        {
            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition); //Getting Mouse Position
            if(!soundBehaviour.isAudioPlaying()) soundBehaviour.playClipByType(SoundBehavior.SoundEnum.S033STIREGG);
        }
        else
        {
            soundBehaviour.stopClip();
            mousePos = Vector3.zero;
			// With no button held, mousePos is zeroed and the whisk is not placed. degree then
			// moves 0.2 further from zero each frame, so the eggs keep turning slowly.
			if (degree > 0)
				degree += 0.2f;
			else
            	degree -= 0.2f;

        }
        
        if (mousePos != Vector3.zero)
        {
            GameObject whisk = GameObject.Find("Whisk"); //Getting whisk object
            //Start calculate degree
            Vector2 arrow1 = new Vector2(mousePos.x - eggs.transform.position.x, mousePos.y - eggs.transform.position.y); //x and y directions, reverse arrow
            Vector2 arrow2 = new Vector2(0, 1);  //(just like math, when calculating relative angle between two vectors, we must connect to points to the origin to form the arrows)
			// The angle is measured counterclockwise from straight up, and adding 90 makes it
			// count from the +x axis. For example, a pointer directly right of the eggs gives 270,
			// then 360, which puts the whisk at eggs.x + 3 + whiskOffset and eggs.y + 2.
			degree = GetRotateAngle(arrow2, arrow1); //using my function to calculate degree

			degree += 90.0f;
                        
            // The whisk sits on a circle of radius 3 around the eggs, shifted right by whiskOffset
            // and up by 2.
            whisk.transform.localPosition = new Vector3(eggs.transform.position.x + 3 * Mathf.Cos(degree * Mathf.Deg2Rad) + whiskOffset,
                                                            eggs.transform.position.y + 3 * Mathf.Sin(degree * Mathf.Deg2Rad) + 2 , 
                                                            eggs.transform.position.z - 0.1f);
        }
        
		//rotating the eggs
		Debug.Log("Degree: " + degree);
		eggs.transform.localRotation = Quaternion.Euler(0, 0, degree);
		
       // stirCount counts held frames, not full turns. With stirMAX at 50, the 51st frame advances
       // the images and restarts the count.
       if (mousePos != Vector3.zero)
       {
            stirCount++;
            if (stirCount > stirMAX)
            {  
                eggs.GetComponent<EggsBehaviour>().ChangeEggsImage();
                ChangeWhisk();
                stirCount = 0;
            }
        }
	}  
    
    public void ChangeWhisk()
    {
        whiskIndex++;
        GetComponent<PackedSprite>().PlayAnim(0, whiskIndex);
    }
    
    public void RemoveWhisk()
    {
        collider.enabled = false;
        Destroy(gameObject);
    }
    
    
     //Get angle of a2 relate to a1  
	private float GetRotateAngle(Vector2 a1, Vector2 a2)
	{  
		float angle;  
		float radian;   
		float pi = Mathf.Acos(-1f); 
		a1.Normalize();
		a2.Normalize();
		float dot = Vector2.Dot(a1, a2);   	//Dot two vectors

		if (Mathf.Abs(dot - 1.0f) <= 0.000001f) 	//if dot == 1
			radian = 0.0f; 

		else if (Mathf.Abs(dot + 1.0f) <= 0.000001f)  //if dot == -1
			radian = pi; 

		else
		{  
			radian = Mathf.Acos(dot);
			double cross = ((a1.x * a2.y) - (a2.x * a1.y)); 	//judgement for different side, a2 could be on both sides of a1     
			if (cross < 0)
				radian = 2 * pi - radian;
		}  
		angle = radian * 180 / pi;

		return angle;   
	}
}
