/*
 * Represents a bin for cleaned plates: a position within 3.5 world units of its x-y position
 * counts as over it, and each accepted plate advances its sprite frame. A child Glow renderer is
 * shown in every frame in which a dirty plate is being dragged.
 */
using UnityEngine;

public class DishBinBehaviour : MonoBehaviour {
	
	private PackedSprite dishBinSprite;
	private Transform glow;
	
	void Start () {
		dishBinSprite = GetComponent<PackedSprite>();
		glow = transform.FindChild("Glow");
		setGlowVisible(false);
	}
	
	void Update () {
		showGlow();
	}

	public bool assertPositionOverBin(Vector2 positionOverBin) {
		bool isProper = false;
		Vector2 myPosition = new Vector2(transform.position.x, transform.position.y);
		float distance = Vector2.Distance(positionOverBin, myPosition);
		// The distance ignores z; for example, with the bin at (0,0), a drop at (3,2) is about 3.6
		// away and is rejected.
		if (distance < 3.5f) {
			isProper = true;
		}
		return isProper;
	}
	
	public void increasePlateAmount() {
		// Each cleaned plate advances the bin sprite one frame; the guard stops advancing at the
		// last frame.
		int oldPosition = dishBinSprite.GetCurAnim().GetCurPosition();
		int numberOfStages = dishBinSprite.GetCurAnim().GetFrameCount();
		// For example, with 4 frames the positions 0 to 2 advance, and a bin at frame 3 stays
		// full.
		if (oldPosition < numberOfStages - 1) {
			dishBinSprite.PlayAnim(0, oldPosition + 1);
		}
	}
	
	private void showGlow() {
		bool visible = DirtyPlateBehaviour.isDirtyPlateBeingDragged();
		setGlowVisible(visible);
	}
	
	private void setGlowVisible(bool visible) {
		glow.renderer.enabled = visible;
	}

}
