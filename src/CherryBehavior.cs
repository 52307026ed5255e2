/*
 * Lets the player drag a cherry with the mouse and drop it onto the chocolate. Update moves the
 * cherry while it is dragged, then checks for a mouse-up on every frame. A drop within range of
 * "ChocolateCenter" plays a sparkle, turns off the cherry's collider and reports its id to the
 * milkshake controller. Any other drop hands the cherry back to the plate.
 */
using UnityEngine;

public class CherryBehavior : MonoBehaviour {

	public int cherryId;

	private bool isDragged;

	private CherryPlateBehavior cherryPlateBehavior;
	private MilkShakeProjectBehavior milkShakeProjectBehavior;
	/// <summary>
	/// Every cherry runs Release on any mouse-up, so this flag limits drop handling to the cherry
	/// that was actually grabbed; without it, untouched cherries would also be sent back to the
	/// plate.
	/// </summary>
	private bool cherryTouched =false;


	// Use this for initialization
	void Start () {
		cherryPlateBehavior = (CherryPlateBehavior)FindObjectOfType(typeof(CherryPlateBehavior));
		milkShakeProjectBehavior=(MilkShakeProjectBehavior)FindObjectOfType(typeof(MilkShakeProjectBehavior));
	}
	
	// Update is called once per frame
	void Update () {

		if (isDragged) { 
						doMove ();
				}

	
		Release ();
	}

	void OnTouch(UnityInputDetectorTouch t){
		isDragged = true;
		cherryTouched = true ;
	
		
	}
	
	private void Release(){
		
		if(Input.GetMouseButtonUp(0)){
			isDragged = false;
			
			if(!isCherryOnSpot()&&cherryTouched){
				
				cherryPlateBehavior.putOnPlate(gameObject);
				
			}else if (isCherryOnSpot()&& cherryTouched){

				SoundBehavior sound = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
				sound.playClipByType(SoundBehavior.SoundEnum.S011SPARKLESTAR);
				GetComponent<SphereCollider>().enabled = false;
				milkShakeProjectBehavior.ShowDropStar(cherryId);
				// Reparents the cherry to its parent's grandparent, lifting it out of its current
				// hierarchy once it has landed.
				transform.parent = transform.parent.parent.parent;
			}
			cherryTouched = false;
		}
		
	}

	private void doMove(){
		
		Vector3 position = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);

		transform.position = new Vector3(position.x,position.y,transform.position.z) ;
	
	}


	private bool isCherryOnSpot(){
		bool isOnSpot = false ;
		Vector3 centerPosition = GameObject.Find("ChocolateCenter").transform.position;
		// Copies the center's z so only x and y count. For example, a cherry at (3,4) and a center
		// at (0,0) are 5 apart, which is not under 5, so that is not on the spot.
		Vector3 currentPosition = new Vector3(transform.position.x , transform.position.y ,centerPosition.z );

		if(Vector3.Distance(centerPosition,currentPosition) < 5){
			isOnSpot = true ;
		}
		return isOnSpot;
	}

	public Vector3 GetDropPosition(){

		// The drop point is the cherry's position with z lowered by one.
		Vector3 position = new Vector3(transform.position.x,transform.position.y,transform.position.z-1);

		return position ;
	}



}
