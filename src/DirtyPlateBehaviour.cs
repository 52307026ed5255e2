/*
 * Makes a plate draggable. A touch starts it following the pointer each frame and sets static
 * flags that pause camera scrolling and light the dish-bin glows. A release anywhere clears the
 * flags, cleans the plate if it is dirty and dropped over a bin, and snaps it back to its start.
 * Dirtiness is the plate sprite's frame: 1 is dirty and 0 is clean. A cleaning shows sparks, plays
 * a sound, makes the client at the chair whose id equals plateId play a happy sound, and saves
 * data.
 */
using UnityEngine;

public class DirtyPlateBehaviour : MonoBehaviour {
	
	private DirtyPlatesGameBehaviour dirtyPlatesGame;
	private PackedSprite plateSprite;
	private Vector3 defaultPosition;
	
	public int plateId;
	public GameObject sparks;
	public AudioClip cleaningPlateSound;
	
	/// <summary>
	/// These flags are static so other behaviours can ask whether any plate is being dragged, while
	/// the per-instance dragging flag decides which plate moves.
	/// </summary>
	private static bool draggingPlate = false;
	private static bool draggingDirtyPlate = false;
	
	private bool dragging = false;
	
	void Start() {
		dirtyPlatesGame = transform.parent.GetComponent<DirtyPlatesGameBehaviour>();
		plateSprite = GetComponent<PackedSprite>();
		defaultPosition = transform.position;
	}
	
	void Update () {
		if (dragging) {
			doMove();
		}
	}
	
	public static bool isPlateBeingDragged() {
		return draggingPlate;
	}
	
	public static bool isDirtyPlateBeingDragged() {
		return draggingDirtyPlate;
	}
	
	private void doMove() {
		Vector3 newPosition = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		// x and y follow the pointer, while z stays fixed at 0.1 less than the resting z.
		transform.position = new Vector3(newPosition.x, newPosition.y, defaultPosition.z - 0.1f);
	}
	
	private void returnToDefaultPosition() {
		transform.position = defaultPosition;
	}
	
	#region event handlers
	
	private void OnTouch(UnityInputDetectorTouch touch) {
		draggingPlate = true;
		if (isDirty()) {
			draggingDirtyPlate = true;
		}
		dragging = true;
	}
	
	private void OnTouchReleaseAnywhere() {
		draggingPlate = false;
		draggingDirtyPlate = false;
		dragging = false;
		// Cleaning is tested before the return because it checks the position where the plate was
		// dropped.
		cleanIfDirty();
		returnToDefaultPosition();
	}
	
	#endregion
	
	private void cleanIfDirty() {
		if (isDirty()) {
			Vector2 position = new Vector2(transform.position.x, transform.position.y);
			if (dirtyPlatesGame.assertProperPlatePosition(position)) {
				// The sparks appear at the resting position, one unit lower in z, not at the drop
				// point.
				Instantiate(sparks, defaultPosition + new Vector3(0, 0, -1), transform.rotation);
				setDirty(false);
				audio.PlayOneShot(cleaningPlateSound);
				doAnimalReaction();
				saveState();
			}
		}
	}
	
	private void doAnimalReaction() {
		RestaurantClientBehaviour client = MainBehaviour.findClientByChairId(plateId);
		if (client != null) {
			client.playHappySound();
		}
	}
	
	private void saveState() {
		DataPersistence.getInstance().saveData();
	}
	
	private void init() {
		int lastClientChairId = DataStore.GetInstance().lastClientChairId;
		// The plate becomes dirty when its id equals the last client's chair id stored in
		// DataStore.
		if (lastClientChairId == plateId) {
			setDirty(true);
		}
	}
	
	#region "dirty" property
	
	public void setDirty(bool isDirty) {
		if (isDirty)
		{
			plateSprite.PlayAnim(0, 1);
		} else
		{
			plateSprite.PlayAnim(0, 0);
		}
	}
	
	public bool isDirty() {
		bool result = false;
		// A plate counts as dirty exactly when its current animation frame is 1.
		if (plateSprite.GetCurAnim().GetCurPosition() == 1) {
			result = true;
		}
		return result;
	}
	
	#endregion
}
