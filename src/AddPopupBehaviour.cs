/*
 * A pop-up that opens by itself whenever no loading screen exists and AddsManager says it is time,
 * and that Update keeps one unit in front of the main camera while it is shown. Showing takes two
 * steps: appear enables the renderers and plays "AddPopUp", then finilizeAppearing enables the
 * colliders and sets BuildingScrollingBehaviour.lockedNow. Hiding mirrors this with disappear and
 * finilizeDisappering. The root renderer's enabled flag is the "is shown" state for every check.
 */
using UnityEngine;

public class AddPopupBehaviour : MonoBehaviour {
	
	private screenPromotionScript screenPromotion;
	private Transform popupButton;
	private Transform popupTextLine1;
	private Transform popupTextLine2;
			
	// Use this for initialization
	void Start () {

		this.screenPromotion = (screenPromotionScript) FindObjectOfType(typeof(screenPromotionScript));
		
		this.popupButton = this.transform.FindChild("AddPopupButton");
		this.popupTextLine1 = this.transform.FindChild("AddPopupTextLine1");
		this.popupTextLine2 = this.transform.FindChild("AddPopupTextLine2");

		this.init();
	}
	
	/// <summary>
	/// Clears the button text and both text lines, then hides the pop-up and makes it untouchable.
	/// </summary>
	private void init()
	{
        string buttonText = string.Empty;
        string textoneText = string.Empty;
        string texttwoText = string.Empty;

        setTextOnObject(this.popupButton, buttonText);
        setTextOnObject(this.popupTextLine1, textoneText);
        setTextOnObject(this.popupTextLine2, texttwoText);
        setRenderersEnabled(false);
		setCollidersEnabled(false);
	}

    private void setTextOnObject(Transform textObject, string text)
    {
        TextMesh[] texts = textObject.GetComponentsInChildren<TextMesh>();
        foreach (TextMesh t in texts)
        {
            t.text = text;
        }
    }
	
	// Update is called once per frame
	void Update () {		
		this.moveWithCamera();
        this.tryShowPopup();
	}

	private void OnTouchRelease(UnityInputDetectorTouch t)
	{
		// A release during either animation is ignored, so the pop-down cannot restart in the
		// middle of a transition.
		if(!animation.isPlaying)
        	disappear();
	}
	
	private void tryShowPopup()
	{
		if(LoadingScreenBehaviour.isInstanceNull())
		{
			
			bool isTimeForAdd = AddsManager.getInstance().assertTimeForAdd();
			
			// The renderer check stops a pop-up that is already up from replaying "AddPopUp" every
			// frame while the time check stays true.
			if(!renderer.enabled && isTimeForAdd){
				appear();
			}
		}
	}
	
	public void forceShowPopup()
	{
		if(!renderer.enabled)
			appear();
	}
	
	public void appear()
	{		
		setRenderersEnabled(true);
		
        animation.Play("AddPopUp");		
	}
	
	private void finilizeAppearing()
	{
		// Touches are enabled only here, and scrolling is locked through the shared static flag.
		setCollidersEnabled(true);
        BuildingScrollingBehaviour.lockedNow = true;
    }

	public void disappear()
	{
		// Colliders go off before "AddPopDown" so the pop-up cannot be tapped again while it
		// leaves; renderers stay on until finilizeDisappering.
		setCollidersEnabled(false);
        
        animation.Play("AddPopDown");
    }

	private void finilizeDisappering()
	{
		setRenderersEnabled(false);
        BuildingScrollingBehaviour.lockedNow = false;
    }
		

	private void moveWithCamera()
	{
		if(renderer.enabled)
		{
			setPositionInFrontOfCamera();
		}
	}
	
	private void setPositionInFrontOfCamera()
	{
		Vector3 playerPosition = Camera.mainCamera.transform.position;
		// Only z is offset and x and y are copied, so a camera at (3, 2, -10) puts the pop-up at
		// (3, 2, -9).
		Vector3 newPosition = playerPosition + new Vector3(0f,0f,1f);
		transform.position = newPosition;
	}
	
	private void setRenderersEnabled(bool enabled)
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renderers)
		{
			r.enabled = enabled;
		}
	}
	
	private void setCollidersEnabled(bool enabled)
	{
		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach(Collider c in colliders)
		{
			c.enabled = enabled;
		}			
	}	
}
