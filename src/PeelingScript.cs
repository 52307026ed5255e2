using UnityEngine;

/// <summary>
/// Tracks how much of the apple skin is left by painting a mask texture: opaque pixels of the cover
/// image count as skin, and a brush-shaped area under the knife is cleared each frame.
/// </summary>
public class PeelingScript : MonoBehaviour {

	private const float resetLimit = 0.02f;

	private Texture2D tex;
	private Texture2D texOfImage;
	private Texture2D peelingMask;
	private SoundBehavior soundBehavior;
	
	private Bounds bound;
	private int totalCountOfTouchableArea;
	private int currentLeft;
	private float percentage;
	
	private Color maskCol;
	private Color maskColTrans;

	private Color[] peelingMaskPixels;
	private Color[] allPossiblePixels;
	private GameObject peelObject;
	
	public string NameOfPeelPoint;
	public bool peelingDone;

	// Use this for initialization
	public void Start(){
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
		peelingDone = false;
		peelObject = GameObject.Find(NameOfPeelPoint);
		
		totalCountOfTouchableArea = 0;
		//texture
		tex = renderer.material.GetTexture("_MaskTex") as Texture2D;
		texOfImage= renderer.material.GetTexture("_CoverTex") as Texture2D;
		peelingMask = renderer.material.GetTexture("_MaskPeelingTex") as Texture2D;
		//color
		maskCol = new Color(0.0f,0.0f,0.0f);
		maskColTrans = new Color(1.0f,0.0f,0.0f);
		//set Whole Texture first
		for (int x = 0; x < tex.width; ++x){
			for (int y = 0; y < tex.height; ++y){
				if(texOfImage.GetPixel(x,y).a == 0){
					tex.SetPixel(x,y, maskColTrans);
				}else{
					tex.SetPixel(x,y, maskCol);
					totalCountOfTouchableArea++;
				}
			}
		}
		
		//after whole process, count is still 0, reset to total countOfTouchablePixel
		currentLeft	= totalCountOfTouchableArea;
		percentage = 1.0f;
		tex.Apply();
		
		//get the current transform
		bound = renderer.bounds;
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButton(0) && peelObject != null){

			//get the current transform
			bound = renderer.bounds;
			//get the current knife position, since knife and pandaHand is separate
			Vector3 point = peelObject.transform.position;
			
			if(Mathf.Abs(bound.center.x - point.x) < bound.size.x/2){	
				if(Mathf.Abs(bound.center.y - point.y) < bound.size.y/2){

					//punch hole
					Vector2 leftTop = new Vector2(bound.center.x - bound.size.x/2, bound.center.y + bound.size.y/2);
					// Converts the knife point into a 0..1 position across the sprite bounds, then
					// into texture pixels; for example, halfway across a 256 wide texture gives
					// pixel 128.
					float xPercent = Mathf.Abs(leftTop.x - point.x) / bound.size.x;
					float yPercent = Mathf.Abs(leftTop.y - point.y) / bound.size.y;
					//because the top box is 0, bottome box is 1, so need to reverse it
					yPercent = 1.0f - yPercent;
					
					int xBeg;
					int xEnd;
					int yBeg;
					int yEnd;
					int pntX = (int) (tex.width * xPercent);
					int pntY = (int) (tex.height * yPercent);
				
					//left
					xBeg = pntX - peelingMask.width/2;
					//right
					xEnd = pntX + peelingMask.width/2;
					//bottom
					yBeg = pntY - peelingMask.height/2;
					//top
					yEnd = pntY + peelingMask.height/2;
					
					//make sure xEnd, yEnd is within the texture area
					if(xBeg < 0){
						xBeg = 0;
					}
					// The brush rectangle is clipped to the texture. The mask read below is offset
					// by the clipped amount from the top right, so the mask pixels line up with
					// the clipped rectangle only when the clipping happens at the top or right
					// edge.
					if(xEnd > tex.width){
						xEnd = tex.width;
					}
					
					if(yBeg < 0){
						yBeg = 0;
					}
					
					if(yEnd > tex.height){
						yEnd = tex.height;
					}
					
					bool changed = false;
					allPossiblePixels = tex.GetPixels(xBeg,yBeg,xEnd-xBeg,yEnd-yBeg);
					peelingMaskPixels = peelingMask.GetPixels(peelingMask.width - (xEnd-xBeg), peelingMask.height - (yEnd-yBeg), xEnd-xBeg, yEnd-yBeg);
					
					for(int i = 0; i < allPossiblePixels.Length; ++i){
						// Only pixels still holding skin are counted, so brushing the same spot
						// twice does not lower currentLeft again.
						if(peelingMaskPixels[i].b > 0f && allPossiblePixels[i] == maskCol){
							allPossiblePixels[i] = maskColTrans;
							currentLeft--;
							changed = true;
						}
					} 
					
					if(changed){
					
						if(!soundBehavior.isAudioPlaying()){
							soundBehavior.playClipByType(SoundBehavior.SoundEnum.S009PEELAPPLE);
						}
						
						tex.SetPixels(xBeg,yBeg,xEnd-xBeg,yEnd-yBeg, allPossiblePixels);
						percentage = (float)currentLeft/(float)totalCountOfTouchableArea;
						tex.Apply(); 
					}
				}
			}
			
			//if almost all of the peel is gone, peeling is done, once
			if(percentage < resetLimit && !peelingDone){
				soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S011SPARKLESTAR);
				
				peelingDone = true;
			}
		}
	}
}
