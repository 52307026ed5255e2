/*
 * A drag-and-drop swatch for choosing the table cloth pattern. A touch starts dragging, and Update
 * checks the swatch's position on release. Over the main table cloth, the swatch hides, disables
 * its collider and is destroyed one second later, and the table shows patternNumber. Anywhere
 * else, the swatch snaps back to where it started.
 */
using UnityEngine;

public class SelectableTableCloth : MonoBehaviour {

	private MainTableClothBehaviour tableCloth;

	private bool isDragged;
	private Vector3 startPosition;
	public int patternNumber;

	private SoundBehavior soundBehavior;

	void Start () {
		tableCloth = (MainTableClothBehaviour)FindObjectOfType(typeof(MainTableClothBehaviour));
		// Saved as a local position, so the snap back is relative to the parent rather than to the
		// world.
		startPosition = this.transform.localPosition;
		soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
	}
	
	void Update () {
		if(isDragged){
			if(Input.GetMouseButton(0))
			{
				doMove();
			}
			else if(Input.GetMouseButtonUp(0))
			{ 
				isDragged = false;
				bool valid = tableCloth.assertPointOverSurface(transform.position);
				if(valid)
				{
					GetComponent<PackedSprite>().Hide(true);
					collider.enabled = false;
					Destroy(gameObject,1);
					tableCloth.ShowTableClothPattern(patternNumber);
					soundBehavior.playClipByType(SoundBehavior.SoundEnum.S049TABLECLOTH);
				}else
				{
					this.transform.localPosition = startPosition;
				}
			}
		}
	}
	
	void OnTouch(UnityInputDetectorTouch t)
	{
		isDragged = true;
	}
	
	private void doMove()
	{
		Vector3 newPos = Camera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(newPos.x,newPos.y,transform.position.z);
	}
	
	
}
