/*
 * Routes mouse and touch input to game objects by raycasting from a camera and calling
 * SendMessage. All state is static and shared by every instance: the first instance to run Update
 * in a frame handles all input and sets processed, which LateUpdate clears for the next frame.
 * Each instance owns a listener list holding its own GameObject plus any added externally. A hit
 * sends OnTouch, OnTouchRelease or OnTouchMove to the hit instance's listeners, and a begin or end
 * also sends OnTouchAnywhere or OnTouchReleaseAnywhere to every instance's listeners.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Message argument; one object is shared by the hit and broadcast messages for a touch, and source
/// stays unset when nothing was hit.
/// </summary>
public class UnityInputDetectorTouch{
	public	int	fingerId;
	public	Vector2	position;
	public	UnityInputDetectorBehaviour		source;
}

public class UnityInputDetectorBehaviour : MonoBehaviour
{
	public	bool	detectMove;
 
	private static bool processed = false;
	private static List<UnityInputDetectorBehaviour> instances = new List<UnityInputDetectorBehaviour>();
	private static Dictionary<UnityInputDetectorBehaviour, List<GameObject>> lookup = new Dictionary<UnityInputDetectorBehaviour, List<GameObject>>();
	private static Vector3 lastMousePosition = new Vector3();
	/// <summary>
	/// True between button down and up, so the mouse keeps reporting Moved or Stationary while
	/// held.
	/// </summary>
	private static bool mouseDown = false;
	private static	Camera camera;

	public static void setCamera(Camera cam)	{
		camera = cam;
	}
	public static Camera getCamera(){
		return camera;
	}
	
	void Awake()
	{
		instances.Add(this);
		lookup[this] = new List<GameObject>();
		lookup[this].Add(gameObject);
	}
	
	void Update()
	{
		if (processed) {
			return;
		}
		processed = true;
		
		bool shouldProcessMouse = false;
		TouchPhase mousePhase = TouchPhase.Began;
		
		if(Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.Android){
			// Off iOS and Android the left mouse button is treated as finger 0.
			if(Input.GetMouseButtonDown(0)){
				
				shouldProcessMouse = true;
				mouseDown = true;
				lastMousePosition = Input.mousePosition;
				mousePhase = TouchPhase.Began;
				
			}else if(Input.GetMouseButtonUp(0)){
				
				shouldProcessMouse = true;
				mouseDown = false;
				mousePhase = TouchPhase.Ended;
				
			}else if(mouseDown){
				
				shouldProcessMouse = true;
				
				if(Input.mousePosition != lastMousePosition){
					
					lastMousePosition = Input.mousePosition;
					mousePhase = TouchPhase.Moved;
					
				}else{
					
					mousePhase = TouchPhase.Stationary;
						
				}
			}
		}

		foreach (Touch touch in Input.touches) {
			processTouchAt(touch.position, touch.phase, touch.fingerId);
		}
		
		if(shouldProcessMouse){
			processTouchAt(Input.mousePosition, mousePhase, 0);
		}
	}

	void processTouchAt(Vector2 position, TouchPhase phase, int index)
	{
		if (phase == TouchPhase.Stationary) {
			return;
		}
		if (phase == TouchPhase.Canceled) {
			return;
		}
		
		bool touchReleased = (phase == TouchPhase.Ended);
		bool touchStarted = (phase == TouchPhase.Began);

		// Moves are raycast only if at least one instance has detectMove; the hit instance's own
		// flag is checked again below.
		bool areWeDetectingMoves = false;
		for(int i=0;i<instances.Count;i++){
			
			if(instances[i].detectMove){
				areWeDetectingMoves = true;
			}
		}
		
		if(!touchReleased && !touchStarted  && !areWeDetectingMoves){
			return;
		}
		
		// The main camera is used when none was set, and cached in the static field.
		if (camera == null) {
			camera = Camera.mainCamera;
		}
		if (camera == null) {
			return;
		}
		
		Ray ray = camera.ScreenPointToRay (position);
		RaycastHit raycastHit = new RaycastHit();
		
		bool hit = Physics.Raycast (ray, out raycastHit);
		
		UnityInputDetectorBehaviour behaviour = null;
		
		if (hit) {
			Collider collider = raycastHit.collider;
			GameObject gameObject = collider.gameObject;
			// Only the collider's own GameObject is searched, not its parents.
			behaviour = (UnityInputDetectorBehaviour)gameObject.GetComponent(typeof(UnityInputDetectorBehaviour));
		}
		
		UnityInputDetectorTouch touch = new UnityInputDetectorTouch();
		
		string command = string.Empty;
		
		if(behaviour == null)
		{
		}else{
			
			if(behaviour.detectMove == false && touchReleased == false && touchStarted == false){
				return;
			}
			
			if (behaviour) {
				
				
				if(touchStarted){
					command = "OnTouch";
				}else if(touchReleased){
					command = "OnTouchRelease";
				}else{
					command = "OnTouchMove";
				}
				
				
				List<GameObject> all = lookup[behaviour];
				touch.fingerId = index;
				touch.position = position;
				touch.source = behaviour;
				for (int i=0; i<all.Count; i++) {
					all[i].SendMessage(command, touch, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		
		if (touchStarted || touchReleased) {
			
			if(touchStarted){
				command = "OnTouchAnywhere";
			}else{
				command = "OnTouchReleaseAnywhere";
			}
			
			for (int i=0; i<instances.Count; i++) {
				List<GameObject> all = lookup[instances[i]];
				
				touch.fingerId = index;
				touch.position = position;
				
				int len = all.Count;

				// Destroyed listeners compare equal to null and are pruned in place; for [A, null,
				// B], removing index 1 then stepping back makes the next pass land on B.
				for (int j=0; j<len; j++) {
					if (all[j] == null)
					{
						all.RemoveAt(j);
						j--;
						len--;
						continue;
					}
					
					all[j].SendMessage(command, touch, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

	void LateUpdate()
	{
		processed = false;
	}

	public void addExternalListener(GameObject go)
	{
		lookup[this].Add(go);
	}

	public void removeExternalListener(GameObject go)
	{
		lookup[this].Remove(go);
	}
	
	public List<GameObject> getExternalListeners()
	{
		return lookup[this];
	}

	void OnDestroy()
	{
		instances.Remove(this);
		lookup.Remove(this);
	}
}
