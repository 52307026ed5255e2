/*
 * Runs the apple pie minigame as a state machine that Update advances: the panda hand offers a
 * peeling knife, the player drags it over the apple until PeelingScript reports the front peeled,
 * then swipes along five cut lines, then drags ten apple slices onto the pie before the oven is
 * shown. Touch callbacks from UnityInputDetectorBehaviour (OnTouch, OnTouchReleaseAnywhere) pick
 * up the knife or a slice and drop it, while the per-state update methods move what is held.
 * Delayed steps use Invoke, so the state field decides what each frame does, and scene objects are
 * found by name under transform.root.
 */
using UnityEngine;

public class ApplePieGameBehaviour : MonoBehaviour {
	private enum AppleGameState {start, readyToGetKnife, peelApple, cutApple, putApplePieceOnCake, oven, gameDone} ;
	private enum PeelState {FrontPeeling, TurningAnimation, BackPeeling};
	/// <summary>
	/// Used both as the z distance that pushes objects out of view and back, and as the ray length
	/// when dropping a slice on the pie.
	/// </summary>
	private const float hideDistance = 100.0f;
	private const int maxCutCount = 5;
	/// <summary>
	/// Largest distance, in world units, allowed between each end of the cut line and the matching
	/// end of the player's swipe.
	/// </summary>
	private const float cuttingPointRange = 8.0f;
	/// <summary>
	/// Must agree with the 36-degree step in UpdateToCakeState so the slices cover a full turn.
	/// </summary>
	private const int applePieceCount = 10;

	private SoundBehavior soundBehavior;

	private AppleGameState state;

	private GameObject peelKnife;
	private GameObject pandaHand;
	private GameObject frontApple;
	private PeelingScript front;
	
	public GameObject applePiece;

	private int currentCutIndex;
	private bool cutMouseDown;
	private Vector3 mouseDownPos;
	private Vector3 mouseUpPos;

	private GameObject cutLine;
	private GameObject cutLighting;

	/// <summary>
	/// Index of the slice being dragged, or -1 when none is held; slices are named by this index.
	/// </summary>
	private int currentPiece;
	private int pieceLeft;
	/// <summary>
	/// Grows more negative with each pickup and is never reset.
	/// </summary>
	private float zOffset;
	private Vector3 applePiecePos;

	private PeelState peelState;

	private bool knifeHold;
	
	void Start () {	
		soundBehavior = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
		state = AppleGameState.start;
	}
	
	void Awake () {
		// Loads the oven scene alongside this one up front, so GoToOven can later find its
		// OvenSceneManager.
		Application.LoadLevelAdditive("oven");	
	}

	private void OnTouch(UnityInputDetectorTouch t){
		Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// The first grab moves the game into peeling; later grabs in peelApple only set knifeHold
		// again, which OnTouchReleaseAnywhere clears.
		if(t.source.name == "peelKnife" && state == AppleGameState.readyToGetKnife){
			//change parent from panda hand to root
			t.source.transform.parent = transform;
			
			peelKnife = transform.root.Find("peelKnife").gameObject;
			state = AppleGameState.peelApple;
			knifeHold = true;
			front = transform.root.Find("appleFront").GetComponent<PeelingScript>();
			peelState = PeelState.FrontPeeling;
			
			//hide the hand
			pandaHand.GetComponent<PandaHandBehaviour>().hideHand();
			
			//move the touch point the the position of knife (so they would have the same z value)
			mousePos.z = t.source.transform.position.z;
			GameObject.Find("touchPoint").transform.position = mousePos; 
			
		}else if(t.source.name == "peelKnife" && state == AppleGameState.peelApple){
			knifeHold = true;
			//move the touch point the the position of knife (so they would have the same z value)
			mousePos.z = t.source.transform.position.z;
			GameObject.Find("touchPoint").transform.position = mousePos; 
			
		}else if(state == AppleGameState.putApplePieceOnCake && currentPiece == -1){
			soundBehavior.playClipByType(SoundBehavior.SoundEnum.S004PICKUPINGREDIENTS);
		
			// Slices are named "0" to "9" in UpdateToCakeState, so the touched name parses to its
			// index.
			currentPiece = int.Parse(t.source.name);
			// Saved before the z shift below, so a missed drop also restores the original depth.
			applePiecePos = t.source.transform.position;
			
			// The step grows with each pickup, -0.0001 on the first and -0.0003 on the third, so
			// slices picked later get distinct depths.
			zOffset -= 0.0001f;
			GameObject.Find(currentPiece.ToString()).transform.Translate(new Vector3(0,0,zOffset));
		}
		
		
	}
	
	
	private void OnTouchReleaseAnywhere(UnityInputDetectorTouch t){
		
		if(state == AppleGameState.peelApple ){
			knifeHold = false;
		}else if(state == AppleGameState.putApplePieceOnCake && currentPiece != -1){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			GameObject pie = GameObject.Find("pie");
			
			RaycastHit hit = new RaycastHit();
			// A drop counts only if the ray from the pointer hits the pie's sphere collider within
			// hideDistance.
			if(pie.GetComponent<SphereCollider>().Raycast(ray, out hit, hideDistance) ){
				soundBehavior.playClipByType(SoundBehavior.SoundEnum.S005PLACEINGREDIENTS);
				GameObject piece = GameObject.Find(currentPiece.ToString());
				
				//remove listener
				piece.GetComponent<UnityInputDetectorBehaviour>().removeExternalListener(gameObject);
				// Without its input detector the slice can no longer be touched, so a placed slice
				// stays put and is counted once.
				Destroy(piece.GetComponent<UnityInputDetectorBehaviour>() );
				
				pieceLeft--;
			}else{
				GameObject.Find(currentPiece.ToString()).transform.position = applePiecePos;
			}
			
			currentPiece = -1;
		}
		
	}
	// Update is called once per frame
	void Update () {
		
		// StartUpdate and OvenUpdate change the state themselves, so their work runs in a single
		// frame.
		switch(state){
		
		case AppleGameState.start:
			StartUpdate();
			break;
		
		case AppleGameState.readyToGetKnife:
			GetPeelingKnifeUpdate();
			break;
		
		case AppleGameState.peelApple:
			PeelingUpdate();
			break;
		
		case AppleGameState.cutApple:
			CuttingUpdate();
			break;
			
		case AppleGameState.putApplePieceOnCake:
			PutOnCakeUpdate();
			break;
			
		case AppleGameState.oven:
			OvenUpdate();
			break;
			
		case AppleGameState.gameDone:
			DoneUpdate();
			break;
		default:
			break;
		
		}
	}
	
	/// <summary>
	/// true shows bg_first (peeling and cutting), false shows bg_second (the pie dish).
	/// </summary>
	void ShowPeelBg(bool show){
		if(show){
			transform.root.Find("bg_second").renderer.enabled=false;
			transform.root.Find("bg_first").renderer.enabled = true;
		}else{
			transform.root.Find("bg_first").renderer.enabled = false;
			transform.root.Find("bg_second").renderer.enabled=true;
		}
	}
	
	void StartUpdate(){
		
		ShowPeelBg(true);
		
		//get the peel apple game object, will be used later
		frontApple = transform.root.Find("appleFront").gameObject;

		pandaHand = transform.root.Find("pandaHandContainer/PandaHand").gameObject;
		
		//peel knife to the hand, panda to magically pickup it
		peelKnife = transform.root.Find("peelKnife").gameObject;
		peelKnife.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);
		// Parenting to handItem at zero local offset makes the knife travel with the hand until
		// OnTouch reparents it.
		peelKnife.transform.parent = pandaHand.transform.FindChild("handItem");
		peelKnife.transform.localPosition = Vector3.zero;
		
		//show hand
		pandaHand.GetComponent<PandaHandBehaviour>().showHand();
		
		//set the state to peeling state
		state = AppleGameState.readyToGetKnife;
		
		//hide the apple
		transform.root.Find("bg_first/cuttingApple").Translate(0.0f,0.0f,hideDistance);
	}
	
	/// <summary>
	/// Nothing happens per frame; the state leaves readyToGetKnife only when OnTouch sees the knife
	/// grabbed.
	/// </summary>
	void GetPeelingKnifeUpdate(){
	}
	
	//http://forum.unity3d.com/threads/43914-Calculate-rotation-to-align-sprite-transform-up-to-touch-direction
	////returns the rotation angle from a1 to a2
	float GetRotateAngle(Vector2 a1, Vector2 a2){
		// Gives the counterclockwise angle from a1 to a2 in degrees, from 0 up to under 360: the
		// dot product gives its size and the sign of the 2D cross product its side. For a1 (0,1)
		// and a2 (1,0), dot 0 gives 90, the cross is -1, so the result is 270.
		float angle;
		const double pi = System.Math.PI;

		a1.Normalize();
		a2.Normalize();
	
		float dot = Vector2.Dot(a1,a2);
		
		float theta;
		// Near-parallel and near-opposite vectors are set exactly, keeping Acos away from dot
		// values that rounding could push past ±1.
		if ( Mathf.Abs(dot-1.0f) <= 0.000001f)
			theta = 0;
		else if ( Mathf.Abs(dot+1.0f) <= 0.000001f)
			theta = (float) pi;
		else {
			theta = Mathf.Acos(dot);
		 
			double cross = a1.x*a2.y - a2.x*a1.y;
			if (cross < 0) 
				theta = 2*(float)pi-theta;
		}
		angle = theta*180/(float)pi;
		return angle;
	}

	void PeelingUpdate(){
	
		// The block stops once peelKnife is destroyed, so the finishing step below runs only once.
		if(knifeHold && peelKnife != null){
			Vector3 knifePos = peelKnife.transform.position;
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	
			//only if we are not in turnning animation, we need to do turning
			if(peelState != PeelState.TurningAnimation){
				
				Vector2 dir = Vector2.zero;
				Vector3 peelPoint = Vector3.zero;
				
				if(peelState == PeelState.FrontPeeling){
					peelPoint = frontApple.transform.position;
					
					//dir from pellPoint to current mouse Pos
				} else if (peelState == PeelState.BackPeeling){
					
				}
				dir =new Vector2(0,1);
				//current rotation diff
				float angleDelta = GetRotateAngle(dir, new Vector2(mousePos.x - peelPoint.x,mousePos.y - peelPoint.y));
				
				// A pointer to the right of the apple gives 270, so the knife turns by 450, the
				// same as 90 degrees about z.
				peelKnife.transform.rotation = Quaternion.AngleAxis(angleDelta+180.0f,new Vector3(0,0,1) );
				
			
			}
	
			mousePos.z = knifePos.z;
			peelKnife.transform.position = mousePos;
			// With the knife placed at the pointer M and touchPoint read at P after that move, the
			// knife ends at 2M - P.
			peelKnife.transform.position -= GameObject.Find("touchPoint").transform.position - peelKnife.transform.position;
			
			if(peelState == PeelState.FrontPeeling){
				if(front.peelingDone){
					peelState = PeelState.BackPeeling;
				}
			}else if (peelState == PeelState.BackPeeling && peelKnife != null){
				// Runs on the first BackPeeling frame while the knife is held; nulling peelKnife
				// stops later frames from scheduling another Invoke.
				Destroy(peelKnife);
				peelKnife = null;
				transform.root.Find("effect").GetComponent<ParticleEmitter>().emit = true;
				Invoke("GotoCuttingState", 3.0f);
			}
			
		}
	}
	
	void GotoCuttingState(){
		Destroy(frontApple);
		transform.root.Find("effect").GetComponent<ParticleEmitter>().emit = false;
		
		state = AppleGameState.cutApple;
		// Cut points are named cutPoint1 to cutPoint5, matching indexes 1 to maxCutCount.
		currentCutIndex = 1;
		cutMouseDown = false;
		// Reverses the push made in StartUpdate, bringing the cutting apple back into view.
		transform.root.Find("bg_first/cuttingApple").Translate(0.0f,0.0f,-hideDistance);
		
		cutLine = GameObject.Find("cuttingAppleLine");
		cutLighting = GameObject.Find("cuttingLighting");
		SetupCurrentCuttingLine();
	}
	
	void SetupCurrentCuttingLine(){
		// For indexes 1 to 5 it moves the line and lighting onto that cut point, with the cut
		// sound from index 2 on, after each accepted cut; at index 6 it plays the sparkle sound
		// instead.
		if(currentCutIndex <= maxCutCount){
		
			if(currentCutIndex >=2 ){
				soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S010CUTAPPLE);
			}
			
			GameObject currentLine = GameObject.Find("cutPoint" + currentCutIndex.ToString());
			// Setting the absolute position also undoes the z push that hid the line after the
			// previous cut.
			cutLine.transform.position = currentLine.transform.position;
			cutLighting.transform.position = currentLine.transform.position;
			
			//hide the lighting again
			cutLighting.transform.Translate(0.0f, 0.0f, hideDistance);
			
			currentLine.GetComponent<PackedSprite>().Hide(false);
		}else if (currentCutIndex -maxCutCount == 1){
			soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S011SPARKLESTAR);
		}
		
	}
	
	void CuttingUpdate(){
		// Fires once at index 6; the increment to 7 keeps it from firing again while
		// UpdateToCakeState is pending.
		if(currentCutIndex > maxCutCount && currentCutIndex - maxCutCount == 1){
				
			//add plus 1 to currentCutIndex
			currentCutIndex++;
			
			transform.root.Find("effect").GetComponent<ParticleEmitter>().emit = true;
			Invoke("UpdateToCakeState", 3.0f);
			
		}else if(Input.GetMouseButton(0) && !cutMouseDown){
			//mouse down
			cutMouseDown = true;
			mouseDownPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
		}else if(!Input.GetMouseButton(0) && cutMouseDown){
			
			cutMouseDown = false;
			mouseUpPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			//See if we are around cuttingsLine
			Vector2 currentCuttingLeft= new Vector2(cutLine.renderer.bounds.center.x - cutLine.renderer.bounds.size.x/2,cutLine.renderer.bounds.center.y);
			Vector2 currentCuttingRight= new Vector2( cutLine.renderer.bounds.center.x + cutLine.renderer.bounds.size.x/2, cutLine.renderer.bounds.center.y);
			
			Vector2 pnt1;
			Vector2 pnt2;
			// Ordering the points by x lets the player swipe in either direction.
			if(mouseDownPos.x < mouseUpPos.x){
				pnt1 = new Vector2(mouseDownPos.x, mouseDownPos.y);
				pnt2 = new Vector2(mouseUpPos.x, mouseUpPos.y);
			}else{
				pnt1 = new Vector2(mouseUpPos.x, mouseUpPos.y);
				pnt2 = new Vector2(mouseDownPos.x, mouseDownPos.y);
			}
			
			// Bounds centered at (0,0) and 10 wide give ends (-5,0) and (5,0); a swipe from (4,1)
			// to (-6,0) is 1 and about 1.4 away, both under 8, so it counts.
			if(Vector2.Distance(currentCuttingLeft, pnt1) < cuttingPointRange && 
				Vector2.Distance(currentCuttingRight,pnt2) < cuttingPointRange){

				
				//hide current cutting line
				cutLine.transform.Translate(0,0, hideDistance);
				
				//play lighting effect
				cutLighting.transform.Translate(0.0f, 0.0f, -hideDistance);
				cutLighting.GetComponent<PackedSprite>().Hide(false);
				cutLighting.GetComponent<PackedSprite>().PlayAnim(0);
				
				// The next line is set up a quarter second later, after the lighting animation
				// starts.
				Invoke("UpdateToNewCutLine",0.25f);
			}
			
			
		}
	}


	void UpdateToNewCutLine(){
		currentCutIndex++;
		
		SetupCurrentCuttingLine();
	}
	
	void UpdateToCakeState(){
		Destroy(transform.root.Find("bg_first/cuttingApple").gameObject );
		transform.root.Find("effect").GetComponent<ParticleEmitter>().emit = false;
		
		//set new state
		state = AppleGameState.putApplePieceOnCake;
		
		//Background: cut -> cake 
		ShowPeelBg(false);
		
		//add 10 pieces of apple slices to background
		Vector3 cakePosition = transform.root.Find("bg_second/dish").position;
		//make the cake move back for 1
		cakePosition.z -= 1;
		
		// Each slice sits one unit lower in z than the dish and is turned a further 36 degrees, so
		// ten slices fill a full circle.
		for(int i = 0; i< applePieceCount; i ++){
			GameObject curPiece = (GameObject) Instantiate(applePiece);
			curPiece.transform.position = cakePosition;
			curPiece.transform.Rotate(new Vector3(0,0, i * 36 )   );
			
			curPiece.name = i.ToString();

			
			curPiece.GetComponent<UnityInputDetectorBehaviour>().addExternalListener(gameObject);
			
		}
		currentPiece = -1;
		pieceLeft = applePieceCount;
	}
	
	void PutOnCakeUpdate(){
		// Dropping pieceLeft to -1 and switching to oven keeps this from repeating.
		if(pieceLeft == 0){
			
			soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S011SPARKLESTAR);
			pieceLeft --;
			
			GameObject.Find("effect").GetComponent<ParticleEmitter>().emit = true;
			Debug.Log("got here");
			state = AppleGameState.oven;
		}else if (currentPiece != -1 && Input.GetMouseButton(0) && pieceLeft >0 ){
			GameObject pieceObj = GameObject.Find( currentPiece.ToString());
			
			//change the world position from the diff of current piece center and piece center in world position
			Vector3 pos = pieceObj.transform.position;
			Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			
			// Keeps the slice's render-bounds center under the pointer: pivot x 2, bounds center x
			// 2.5 and pointer x 4 give pos.x 3.5, which puts the center at 4.
			pos.x = mousePos.x + (pieceObj.transform.position.x - pieceObj.renderer.bounds.center.x);
			pos.y = mousePos.y + (pieceObj.transform.position.y - pieceObj.renderer.bounds.center.y);
			
			pieceObj.transform.position = pos;			
		}
	}
	
	void OvenUpdate(){
		// Changing state first means this runs for one frame, so GoToOven is scheduled once.
		state = AppleGameState.gameDone;
		Invoke("GoToOven",3.0f);
	}
	
	void GoToOven(){
		OvenSceneManager oven = (OvenSceneManager) FindObjectOfType(typeof(OvenSceneManager));
		oven.showOven(OvenBehaviour.OvenFood.ApplePie);
	}
	
	void DoneUpdate(){
	}
}
