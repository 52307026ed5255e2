/*
 * Controls one half of a cut orange, which is dragged onto the juicer and then turned to squeeze
 * it. The first touch detaches the half from the panda hand holding it and starts a drag. Each
 * move tests the juicer's collider bounds and snaps the half onto the juicer centre. On the
 * juicer, Squeeze rotates the half with the pointer and counts steps. Whenever the count passes
 * squeezeMAX, AnimateLiquid grows the juice or shoots bits and waves, and it destroys the half
 * once the liquid reaches its limit. OrangeSqueezeBehaviour watches isOnJuicer and that
 * destruction.
 */
using UnityEngine;

public class HalfOrangeBehaviour : MonoBehaviour {
	public int sideIndex = 0;
	public bool isDragged = false;
	private bool isDetached = false;
	public bool isOnJuicer = false;
	private GameObject juicer;
	private GameObject orangeJuiceLiquid;
	private JuiceBitBehaviour[] bits;
	private JuiceWaveBehaviour[] waves;
	private SplashJuiceBehaviour[] drops;
	private int squeezeCount = 0;
	public int squeezeMAX = 0;
	private float liquidHeight = 0;
	private float liquidWidth = 0;
	private float juiceLimit;
	private SoundBehavior soundBehavior;

	//Evaluated The angle in degree
	private float mouseDegree; //Current Angle
	private float lastMouseDegree; //LastFrame Angle

	Vector3 lastMousePosition = Vector3.zero; //LastFrame Position

	// Use this for initialization
	void Start () {
		juicer = GameObject.Find("JuicerUpper");
		orangeJuiceLiquid = GameObject.Find("OrangeJuiceLiquid");
		bits = (JuiceBitBehaviour[])FindObjectsOfType(typeof(JuiceBitBehaviour));
		waves = (JuiceWaveBehaviour[])FindObjectsOfType(typeof(JuiceWaveBehaviour));
		drops = (SplashJuiceBehaviour[])FindObjectsOfType(typeof(SplashJuiceBehaviour));
		// The liquid may grow until its width is 12 units past the sprite width measured here.
		juiceLimit = orangeJuiceLiquid.GetComponent<PackedSprite>().width + 12;
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
	}
	
	// Update is called once per frame
	void Update () {
		if(isDragged && !isOnJuicer) {
			if(Input.GetMouseButton(0)) {
				doMove ();
			} else if(Input.GetMouseButtonUp(0)) {
				isDragged = false;
			}
		} else if(isOnJuicer) {
			// Runs on every frame while the half is on the juicer, and each call schedules Squeeze
			// to run one second later.
			Invoke("Squeeze", 1f);
		}
	}
	
	void OnTouch(UnityInputDetectorTouch t)
	{
		isDragged = true;
		detachFromPandaHand();
	}

	void detachFromPandaHand() {
		if(!isDetached) {
			PandaHandBehaviour[] pandaHands = (PandaHandBehaviour[])FindObjectsOfType(typeof(PandaHandBehaviour));

			foreach(PandaHandBehaviour pandaHand in pandaHands) {
				// Detaches only from a panda hand that is the current parent. Reparenting to the
				// hand's parent keeps the world position, and isDetached makes this happen once.
				if(transform.parent == pandaHand.transform) {
					isDetached = true;
					transform.parent =  pandaHand.transform.parent;
					pandaHand.hideHand();
					break;
				}
			}
		}	
	}

	public void ShowPandaHand() {
		transform.parent.GetComponent<PandaHandBehaviour>().enabled = true;
		transform.parent.GetComponent<PandaHandBehaviour>().showHand();
	}

	void doMove() {
		Vector3 mouseDestination = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(mouseDestination.x, mouseDestination.y, transform.position.z);
		CheckToSeeIfOnJuicer();
	}
	
	void OnTouchRelease(UnityInputDetectorTouch t)
	{
		CheckToSeeIfOnJuicer();
	}

	void CheckToSeeIfOnJuicer()
	{
		Bounds juicerBounds = juicer.collider.bounds;
		// The juicer's z replaces the half's, so only the 2D position is tested. The isOnJuicer
		// check makes the snap and the sound happen once.
		if(juicerBounds.Contains(new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, juicer.transform.position.z)) && !isOnJuicer) {
			isOnJuicer = true;

			soundBehavior.playClipByType(SoundBehavior.SoundEnum.S044ORANGONJUICER);

			gameObject.transform.position = new Vector3(juicer.transform.position.x, juicer.transform.position.y, gameObject.transform.position.z);
		}
	}

	void Squeeze() {
		if(Input.GetMouseButton(0)) {
			Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(!soundBehavior.isAudioPlaying()) {
				soundBehavior.playClipByType(SoundBehavior.SoundEnum.S045SQUEEZEORANGE);
			}
			var worldPos1 = new Vector2(mousePosition.x, mousePosition.y);
			var worldPos2 = new Vector2(lastMousePosition.x, lastMousePosition.y);
			// If the pointer moved more than 0.15 world units since the last step, the half turns
			// to face it. Smaller moves, such as a held click, spin it a further 10 degrees
			// instead.
			if(Vector2.Distance(worldPos1, worldPos2) > 0.15f) {
				Debug.Log("spin" + mouseDegree);
				// Measures the angle from straight up to the pointer. A pointer to the right of
				// the half gives 270 and one to the left gives 90.
				mouseDegree = GetRotateAngle( 
					new Vector2( 0, 1), 
					new Vector2( mousePosition.x - transform.position.x, mousePosition.y - transform.position.y )
					);
				
				transform.localRotation = Quaternion.Euler(0f, 0f, mouseDegree);

				if(lastMouseDegree!=mouseDegree) {
					squeezeCount++;
				}

				lastMouseDegree=mouseDegree;
			} else {
				mouseDegree = mouseDegree + 10f;
				Debug.Log ("click " + mouseDegree);
				transform.rotation = Quaternion.Euler(0f, 0f, mouseDegree);
				if(lastMouseDegree!=mouseDegree) {
					squeezeCount++;
				}

				lastMouseDegree=mouseDegree;
			}
			
			if(squeezeCount > squeezeMAX) {
				Debug.Log ("Squeezed");
				AnimateLiquid();
			}
			lastMousePosition=mousePosition;
		} else {
			soundBehavior.stopClip();
		}
	}

	void AnimateLiquid() {
		//Init with Orange Side 1 coming in
		if(sideIndex == 1) {
			liquidHeight = orangeJuiceLiquid.GetComponent<PackedSprite>().height + 0.4f;
			liquidWidth = orangeJuiceLiquid.GetComponent<PackedSprite>().width + 0.4f;
		} else {
			liquidHeight = liquidHeight + 0.4f;
			liquidWidth = liquidWidth + 0.4f;
		} 

		//Let or liquid animate only until it can fit the juicer properly
		if(liquidWidth < juiceLimit) {
			if(sideIndex != 1) {
				AnimateBitsAndWaves();
			} else {
				orangeJuiceLiquid.GetComponent<PackedSprite>().SetSize(liquidWidth, liquidHeight);
			}
			squeezeCount = 0;
		} else {
			soundBehavior.stopClip();
			
			Destroy(gameObject);
		}
	}

	void AnimateBitsAndWaves() {
		int randomBit = Random.Range(0,bits.Length);
		if(!bits[randomBit].shotOut) {
			bits[randomBit].ShootOut();
		}
		int randomWave = Random.Range(0,waves.Length);
		if(!waves[randomWave].shotOut) {
			waves[randomWave].ShootOut();
		}
	}

	//--  Function to get the angle in degrees between the vectors  ---
	float GetRotateAngle ( Vector2 a1, Vector2 a2  ) {
		a1.Normalize();
		a2.Normalize();
		
		const float Epsilon = 1.0E-06f;
		
		float dot = Vector2.Dot(a1,a2 );
		float dotAbs = Mathf.Abs(dot-1); // set Range.
		
		float rad;
		
		if( dotAbs <= Epsilon ) {
			rad =0;
		}
		else if( Mathf.Abs(dot + 1) <= Epsilon ) {
			rad =Mathf.PI;
		}
		else {
			rad = Mathf.Acos( dot );
			
			double cross = (a1.x* a2.y)- a2.x*a1.y;
			// A negative cross product means a2 lies clockwise of a1, so the angle is taken the
			// long way round, giving 0 to 360. Dividing by Deg2Rad converts it to degrees.
			if( cross < 0 ) {
				 rad = 2 * Mathf.PI - rad;
			}
		}
		
		return  rad/Mathf.Deg2Rad;
	}
}
