/*
 * A shadow slot that tracks whether it has been filled. It can be shown normally, or for the
 * Chinese set with frame 0, in which case slots whose names contain Fork are skipped.
 */
using UnityEngine;

public class ShadowCutleryBehaviour : MonoBehaviour {

	private bool isUsed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public bool GetIsUsed()
	{
		return isUsed;
	}

	public void SetIsUsed()
	{
		isUsed = true;
	}
	public void DisplayCutleryShadow()
	{
		gameObject.GetComponent<PackedSprite>().Hide(false);
	}

	public void DisplayChineseCutleryShadows()
	{
		if(!name.Contains("Fork"))
		{
			gameObject.GetComponent<PackedSprite>().Hide(false);
			gameObject.GetComponent<PackedSprite>().PlayAnim(0,0);
		}
	}
}
