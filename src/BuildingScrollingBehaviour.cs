/*
 * Drives the camera's vertical scroll between three floors as a state machine advanced each frame.
 * A press in NONE or ANIMATING records the start positions and enters CHECKING, and movement past
 * a small threshold enters DRAGGING. A release snaps the camera to a floor with an iTween move
 * that sets ANIMATING, and the tween's completion returns it to NONE. The static lockedNow flag
 * halts all of this in Update until a completion callback clears it. Floor n sits at camera y = n
 * × the floor height measured from Floor1's renderer bounds.
 */
using UnityEngine;

public class BuildingScrollingBehaviour : MonoBehaviour {
    private const int floorCount = 3;

	public enum State {
		CHECKING,
		DRAGGING,
		ANIMATING,
		NONE
	}
	
	public State state;
	/// <summary>
	/// This is the state CHECKING falls back to when a press ends without passing the drag
	/// threshold, so a tap during an animation leaves the state at ANIMATING.
	/// </summary>
	private State lastState = State.NONE;
	
	private int currentFloor;  // 0, 1, 2
	public static int currentStaticFloor = 0;  // 0, 1, 2
	
	public static bool lockedNow = false;
	
	private Vector3 targetPosition;
	
	/// <summary>
	/// This is the world-space height of one floor, and it stays zero until Start or GoToFloor
	/// measures it.
	/// </summary>
	private float oneUnitSize;
	
	private MainBehaviour mainGame;
	
	private float startCameraY;
	private float startMouseY;
	private float lastMouseY;
	
	
	void Start() {
		// The field is static, so it is cleared on each start rather than keeping an earlier
		// instance's value.
		lockedNow = false;
	
		state = State.NONE;
		targetPosition = Vector3.zero;
		
		currentFloor = 0;
		oneUnitSize = transform.root.Find("Floor1").renderer.bounds.size.y;	
		
		mainGame = (MainBehaviour)FindObjectOfType(typeof(MainBehaviour));
	}
	
	public int getCurrentFloor() {
		return currentFloor;
	}

	void Update () {
		// Scrolling pauses while a plate or a trash piece is dragged, so one press never moves both
		// it and the camera.
		if (!lockedNow && !DirtyPlateBehaviour.isPlateBeingDragged() && !TrashPieceBehaviour.isPieceBeingDragged()) {
			doScroll();
		}
	}
	
	public bool isDragging() {
		return state == State.DRAGGING;
	}
	
	private void doScroll() {
        switch (state) {
            case State.NONE:
                doScrollNone();
                break;
			case State.CHECKING:
                doScrollChecking();
                break;
            case State.DRAGGING:
                doScrollDragging();
                break;
            case State.ANIMATING:
                doScrollAnimating();
                break;
        }
	}
	
	private void doScrollNone() {
		if (Input.GetMouseButton(0)) {
			startMouseY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
			startCameraY = Camera.main.transform.position.y;
			lastState = State.NONE;
			state = State.CHECKING;
		}
	}
	
	private void doScrollAnimating() {
		if (Input.GetMouseButton(0)) {
			startMouseY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
			startCameraY = Camera.main.transform.position.y;
			lastState = state;
			state = State.CHECKING;
		} else {
	        
		}
	}
	
	private void doScrollChecking() {
		if (Input.GetMouseButton(0)) {
			float currentMouseY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;			
			float dy = currentMouseY - startMouseY;
			
			lastMouseY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
			// Movement of more than 0.04 world units from the press point counts as a drag, and
			// iTween.Stop halts running tweens so the drag takes over the camera.
			if (Mathf.Abs(dy) > 0.04f) {
				iTween.Stop();
				lastState = state;
				state = State.DRAGGING;
			}
		} else {
			// A release without a drag restores the state held before the press.
			state = lastState;
			lastState = State.CHECKING;
		}
	}
	
	private void doScrollDragging() {
		if (Input.GetMouseButton(0)) {
			Vector3 newCameraPosition = Camera.main.transform.position;
			Vector3 currentMousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// The camera moves opposite to the pointer's change since the last frame, so the
			// content follows the finger.
			newCameraPosition.y -= currentMousePoint.y - lastMouseY;

            // This clamps y to the range from 0 (floor 0) to 2 × oneUnitSize (floor 2).
            if (newCameraPosition.y < 0)
            {
                newCameraPosition.y = 0;
            }
            else if (newCameraPosition.y > (oneUnitSize * 2))
            {
                newCameraPosition.y = 2 * oneUnitSize;
            }
            Camera.mainCamera.transform.position = newCameraPosition;
            // The point is re-read after the move because shifting the camera changes the world y
            // under the same screen position.
            lastMouseY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
		} else {
			Vector3 newCameraPosition = Camera.mainCamera.transform.position;
			float differenceSizeBetweenCameraAndStart = newCameraPosition.y - startCameraY;
			
            // A drag beyond 10% of a floor biases the rounding by half a floor: with oneUnitSize
            // 10 and start 0, a release at 1.5 gives 6.5 and floor 1, while a release at 0.8 stays
            // 0.8 and gives floor 0.
            if (differenceSizeBetweenCameraAndStart > 0.1f * oneUnitSize)
            {
                newCameraPosition.y += 0.5f * oneUnitSize;
            }
            else if (differenceSizeBetweenCameraAndStart < -0.1f * oneUnitSize)
            {
                newCameraPosition.y -= 0.5f * oneUnitSize;
            }
            // Rounding and then clamping to 0..floorCount-1 keeps the index valid even for
            // out-of-range positions.
            currentFloor = Mathf.RoundToInt(newCameraPosition.y / oneUnitSize);
            currentFloor = Mathf.Max(0, currentFloor);
			currentFloor = Mathf.Min(floorCount - 1, currentFloor);
			GoToFloor(currentFloor);
		}
	}
	
	public void GoToFloor(int floor) {
		currentFloor = floor;
		currentStaticFloor = floor;
		
		Vector3 newCameraPosition = Camera.mainCamera.transform.position;

		// This covers a call made before Start, which would otherwise send every floor to y = 0.
		if (oneUnitSize == 0) {
			oneUnitSize = transform.root.Find("Floor1").renderer.bounds.size.y;
		}
		
		newCameraPosition.y = currentFloor * oneUnitSize;
		MoveCameraTo(newCameraPosition, 1f);
	}
	
	public void GoToFloor(int floor, float time) {
		// Unlike the other overload, this one locks scrolling until OnAnimationDone clears the
		// lock, and it does not remeasure oneUnitSize.
		lockedNow = true;
		currentFloor = floor;
		currentStaticFloor = floor;
		
		Vector3 newCameraPosition = Camera.mainCamera.transform.position;		
		newCameraPosition.y = currentFloor * oneUnitSize;
		MoveCameraTo(newCameraPosition, time);
	}
	
	private void MoveCameraTo(Vector3 position, float time) {
		// iTween calls OnAnimationDone on this object by name when the move finishes.
		iTween.MoveTo(Camera.mainCamera.gameObject, 
						iTween.Hash(
							"position", position,
							"time", time,
							"oncomplete", "OnAnimationDone",
							"oncompletetarget", gameObject));
		state = State.ANIMATING;
	}
	
	/// <summary>
	/// This clears the lock, ends the camera tween and records ANIMATING as the previous state.
	/// </summary>
	private void OnAnimationDone() {
		lockedNow = false;
		
		iTween.Stop(Camera.mainCamera.gameObject);
		state = State.NONE;
		lastState = State.ANIMATING;
	}
	
	/// <summary>
	/// When isLocked is true, the completion callback leaves lockedNow set, so scrolling stays off
	/// until something else clears it; otherwise the move ends like any floor move.
	/// </summary>
	public void MoveCameraToWithSetLock(Vector3 position, float time, bool isLocked)
	{
		lockedNow = true;
	
		string onCompleteString = "OnMoveCameraToAndLockDone";
		if (!isLocked)
		{
			onCompleteString = "OnAnimationDone";
		}
		iTween.MoveTo(Camera.mainCamera.gameObject, 
						iTween.Hash(
							"position", position,
							"time", time,
							"oncomplete", onCompleteString,
							"oncompletetarget", gameObject));
		state = State.ANIMATING;
	}
	
	/// <summary>
	/// This matches OnAnimationDone except that lockedNow stays true.
	/// </summary>
	private void OnMoveCameraToAndLockDone()
	{
		iTween.Stop(Camera.mainCamera.gameObject);
		state = State.NONE;
		lastState = State.ANIMATING;
	}
}
