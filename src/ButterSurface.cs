/*
 * Lets the player steer a butter object across a sprite while a mask texture melts away under it.
 * Start builds the mask from the image's alpha and counts the pixels that can be cleared. Each
 * Update, while butterBg exists and the job is unfinished, updateForce reads pointer or tilt input
 * and moves the butter. MovingTheButter then turns the butter's offset from butterBg into mask
 * space for ButterHelper. ButterHelper clears pixels under a brush, updates the remaining fraction
 * that scales butterBlock, spawns bubbles as progress is made and sets butterDone near the end,
 * while FixedUpdate pushes the butter's rigidbody with the current force.
 */
using UnityEngine;
public class ButterSurface : MonoBehaviour
{
	/// <summary>
	/// Half the side of the square brush, in mask pixels; Start overwrites it with half the
	/// peeling-mask height.
	/// </summary>
	int bufferMoveThickInPixel = 32;
	/// <summary>
	/// Used twice: a bubble spawns each time the remaining fraction falls more than 0.1 below the
	/// last spawn point, and the job finishes once less than 0.1 remains.
	/// </summary>
	const float resetLimit = 0.1f;
	/// <summary>
	/// Half-range of the local coordinates ButterHelper expects, so offsets from -4 to 4 cover the
	/// full mask width or height.
	/// </summary>
	const float butterSurfaceRadius = 4.0f; 
	const float movingUnit = 2.0f;
	Texture2D texOfMask;		
	Texture2D texOfImage;
	Texture2D peelingMask;

	/// <summary>
	/// The total is fixed in Start; currentLeft counts down from it, and percentage = currentLeft /
	/// total, starting at 1.
	/// </summary>
	int totalCountOfTouchableArea;
	int currentLeft;
	float percentage;
	float lastPercentage;
	Color maskCol;
	Color maskColTrans;
	Color maskGreen;
	Color[] peelingMaskPixels;
	Color[] allPossiblePixels;
	GameObject peelObject;	
	public bool butterDone;	
	public GameObject butterBubble;
	
	// these are neccesary for interfering with the scale
	float ellipseWidth;
	float ellipseHeight;	
	float ratioOfWdH;

	GameObject butter;
	
	public void Start ()
	{
		butter = GameObject.Find("butterMelt");
		
		butterDone = false;
		totalCountOfTouchableArea = 0;
	    texOfMask = renderer.material.GetTexture("_MaskTex") as Texture2D;
		
		peelingMask = renderer.material.GetTexture("_MaskPeelingTex") as Texture2D;
		
		texOfImage	= renderer.material.GetTexture("_MainTex") as Texture2D;	
		peelObject = GameObject.Find("butterBg");
			
		bufferMoveThickInPixel = peelingMask.height/2;
		ellipseWidth = GetComponent<PackedSprite>().width;
		ellipseHeight = GetComponent<PackedSprite>().height;
		ratioOfWdH = ellipseWidth/ellipseHeight;

		maskCol = new Color(0,0,0);
		maskColTrans = new Color(1,0,0);
		maskGreen = new Color(0,1,0);
		
		// Transparent image pixels become red and are never counted or cleared, while opaque ones
		// become black and count toward the total. The image is read at mask coordinates, so both
		// textures need the same size and must be readable.
		for (int i = 0; i < texOfMask.width; i++)
			for (int j = 0; j < texOfMask.height; j++)
			{
				if (texOfImage.GetPixel(i,j).a == 0) {
					texOfMask.SetPixel(i,j, maskColTrans);						
				}
				else {
					texOfMask.SetPixel(i,j, maskCol);
					totalCountOfTouchableArea ++;
				}
			}
		
		currentLeft  = totalCountOfTouchableArea;
		
		percentage = 1.0f;
	
		lastPercentage = 1.0f;
		
		// save the current mask into the renderered texture
		texOfMask.Apply();		
		
		addAudioSourceComponent();
	}
	
	void ButterHelper(Vector2 directionAndDistanceFromCenter)
	{
		// find the coordinate of the mask spot
		float x_ratio = (directionAndDistanceFromCenter.x+butterSurfaceRadius)/(butterSurfaceRadius+butterSurfaceRadius);
		float y_ratio = (directionAndDistanceFromCenter.y+butterSurfaceRadius)/(butterSurfaceRadius+butterSurfaceRadius);
		

		int coordTouchInPixel_x = (int)(texOfMask.width * x_ratio);
		int coordTouchInPixel_y = (int)(texOfMask.height * y_ratio);
		
		int minX;
		int maxX;
		int minY;
		int maxY;
		
		minX = coordTouchInPixel_x - bufferMoveThickInPixel;
		maxX = coordTouchInPixel_x + bufferMoveThickInPixel;
		minY = coordTouchInPixel_y - bufferMoveThickInPixel;
		maxY = coordTouchInPixel_y + bufferMoveThickInPixel;
		
		// Clamping keeps the brush rectangle inside the mask, so near an edge the rectangle
		// shrinks instead of reading out of range.
		if (minX < 0)
			minX = 0;
		if (maxX > texOfMask.width)
			maxX = texOfMask.width;
		if (minY < 0)
			minY = 0;
		if (maxY > texOfMask.height)
			maxY = texOfMask.height;
		// A brush wholly off the mask clears nothing.
		if (maxX <= minX || maxY <= minY)
			return;
		
		bool winCheck = false;
		
		allPossiblePixels = texOfMask.GetPixels(minX, minY, maxX-minX, maxY-minY);
		// The pattern is read from the top-right corner of the peeling mask at the clamped size,
		// so index i in both arrays refers to the same brush position.
		peelingMaskPixels = peelingMask.GetPixels(peelingMask.width-(maxX-minX), peelingMask.height-(maxY-minY), maxX-minX, maxY-minY);	
		
			for (int i = 0; i < allPossiblePixels.Length; i++)
			{
				// Only pixels that are still black and lie under a blue pattern pixel are cleared,
				// so a green or red pixel never lowers currentLeft.
				if (peelingMaskPixels[i].b>0.0f && allPossiblePixels[i] == maskCol)
				{
					allPossiblePixels[i] = maskGreen;
					currentLeft --;
					winCheck = true;
				}
			}
		// The mask is uploaded and the fraction recomputed only when at least one pixel changed.
		if (winCheck){
			texOfMask.SetPixels(minX, minY, maxX-minX, maxY-minY, allPossiblePixels);
			percentage = (float)currentLeft/ (float)totalCountOfTouchableArea;
			
			texOfMask.Apply();
		}
				
		// Example: a drop from 1.0 to 0.89 spawns a bubble at the butterMelt position and moves
		// the mark to 0.89.
		if (lastPercentage - percentage > resetLimit){
			lastPercentage = percentage;
				
			GameObject butterBubbleObject = (GameObject)Instantiate(butterBubble);

			butterBubbleObject.transform.parent = this.transform;
				
			butterBubbleObject.transform.position = GameObject.Find("butterMelt").transform.position;
		}
		
		// _NoMask turns the mask off in the material, and butterDone stops Update from driving the
		// butter.
		if (percentage < resetLimit) {
			renderer.material.SetFloat("_NoMask", 1);

			butterDone = true;
		}
		
	}
	
	/// <summary>
	/// Returns the counter-clockwise angle from a1 to a2 in degrees, 0 to 360: Acos gives 0 to 180
	/// and a negative cross product flips it. Example: (1,0) to (0,-1) gives cos 0, alpha 90, cross
	/// -1, so 270.
	/// </summary>
	float GetRotateAngle(Vector2 a1, Vector2 a2)
	{
	    float pi = Mathf.Acos(-1.0f);
	    a1.Normalize();
	    a2.Normalize();
	    
		float cosAlpha = Vector2.Dot(a1, a2);
		
	    float alpha;
	    if (Mathf.Abs(cosAlpha - 1.0f) <= 0.000001f)
		{
			alpha = 0.0f;
		}
		else if (Mathf.Abs(cosAlpha + 1.0f) <= 0.000001f)
		{
			alpha = pi;
		}
		else
		{
			alpha = Mathf.Acos(cosAlpha);
			
			double cross = a1.x * a2.y - a2.x * a1.y;
			
			if (cross < 0)
			{
				alpha = 2 * pi - alpha;
			}
		}
		
	    float rotAngle = (alpha * 180 / pi);
	    return rotAngle;
	}	


	void Update () {
        if (peelObject != null && !butterDone)
        {
            updateForce();
        }
        
	}
	
	bool tiltMode = true;
	
	
	float maxPower = 20;
	
	Vector3 directionForce = Vector3.zero;
	
	void updateForce() {
		
		Vector3 lastForce = directionForce;
		
		
		if(Input.GetMouseButton(0)){
            tiltMode = false;
			
            // Pointer drag aims the velocity at the pointer with speed distance/deltaTime, capped
            // at maxPower; 0.5 units in 0.02 s gives 25, which is clamped to 20.
            Vector3 worldPoint = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition); 
			
            worldPoint.z = 0;
			
            Vector3 butterPos = butter.transform.position;
			
            butterPos.z = 0;
			
            Vector3 velocityForPlay = worldPoint - butterPos;
			
            velocityForPlay *= 1.0f / Time.deltaTime;
			
            float speed = velocityForPlay.magnitude;
			
            velocityForPlay.Normalize();
			
            velocityForPlay *= Mathf.Min(speed, maxPower);
			
            butter.rigidbody.velocity = velocityForPlay;	
			
		} else if(Input.GetMouseButtonUp(0)) {
            tiltMode = true;
		} else if(tiltMode){
			
			// In the editor, the pointer's offset from the screen centre stands in for tilt, with
			// each axis from -0.5 to 0.5; on devices the accelerometer is used.
			switch(Application.platform){
			case RuntimePlatform.OSXEditor:
			case RuntimePlatform.WindowsEditor :
					Vector3 viewportPoint = Camera.mainCamera.ScreenToViewportPoint(Input.mousePosition);	
						directionForce.x = (float) (viewportPoint.x - 0.5);
						directionForce.y = (float) (viewportPoint.y - 0.5);
						directionForce.z = 0;
					break;
				
				default:
						directionForce.y = Input.acceleration.y;
						directionForce.x = Input.acceleration.x;
						directionForce.z = 0;	
					break;
			}
			
		} else {
			directionForce = Vector3.zero;			
			return;
		}
		
		//limit the length of sum of forces
		if(directionForce.magnitude > 1) {
			directionForce.Normalize();
		}
		
		// The stored force becomes the new reading minus the value kept from the previous frame,
		// and FixedUpdate applies that result.
		directionForce = directionForce + (-lastForce);
		Debug.Log("Direction: " + directionForce);
				
		
		
        if (butter!=null)
        {			
            MovingTheButter(butter.transform.position+directionForce*movingUnit);		
		}
		
		
	}
	
	void MovingTheButter(Vector3 mousePos)
	{
		//get the mainpic
		GameObject peelingImg = GameObject.Find("butterBg");
		
		// find the coordinate of the touch position
		Vector2 directionAndDistanceFromCenter = new Vector2(butter.transform.position.x-peelingImg.transform.position.x, butter.transform.position.y-peelingImg.transform.position.y);

		// Scales the offset so the sprite's half-width and half-height map to 4; with a width of
		// 10, an offset of 2.5 becomes 2.
		directionAndDistanceFromCenter.x = butterSurfaceRadius*(directionAndDistanceFromCenter.x/(ellipseWidth/2));
		directionAndDistanceFromCenter.y = butterSurfaceRadius*(directionAndDistanceFromCenter.y/(ellipseHeight/2));
		
		ButterHelper(directionAndDistanceFromCenter);
		
		//update the ui
        GameObject.Find("butterBlock").transform.localScale = new Vector3(percentage,percentage,1);	
	}
    
    void FixedUpdate(){
		
		// Runs every physics step with the latest directionForce, scaled by 50.
		butter.rigidbody.AddForce(directionForce*50.0f);
		
    }
	
	public void DestroyButter()
	{
		Destroy(butter.gameObject);
	}
	void addAudioSourceComponent() {
		this.gameObject.AddComponent<AudioSource>();
	}
}
