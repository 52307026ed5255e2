/*
 * A banner button that, when released while the building scroller is idle, asks the parent lock to
 * open. Once the lock reports it is unlocked, the button loads the "fullVersion" scene through the
 * additive loading scene. Its text meshes start empty. It is shown or hidden by switching every
 * child renderer and collider together.
 */
using UnityEngine;

public class AddBannerButtonBehaviour : MonoBehaviour {
	
	private CrossPromotionScript crossPromotionScript;

	private BuildingScrollingBehaviour buildingScrollingBehaviour;

	private ParentLock parentLock;

	private bool buttonEnabled = true;

	
	// Use this for initialization
	void Start () {

		this.crossPromotionScript = (CrossPromotionScript) FindObjectOfType(typeof(CrossPromotionScript));
		this.parentLock = UnityObjectHelper.FindObjectByType<ParentLock>();
		this.buildingScrollingBehaviour = (BuildingScrollingBehaviour) FindObjectOfType(typeof(BuildingScrollingBehaviour));

		this.setButtonText(string.Empty);
	}

	private void OnTouchRelease(UnityInputDetectorTouch touch){
		// Releases count only when the scroller is enabled and not in its ANIMATING state.
		if(buildingScrollingBehaviour.state != BuildingScrollingBehaviour.State.ANIMATING && buildingScrollingBehaviour.enabled){
			this.parentLock.BringParentLock(gameObject);		
		}
    }

	private void OnParentLockUnlocked()
	{
        // Skipped when a loading screen already exists, so repeated unlock messages cannot load a
        // second "loading" scene.
        if (LoadingScreenBehaviour.isInstanceNull())
        {
            LoadingScreenBehaviour.nextScene = "fullVersion";
            Application.LoadLevelAdditive("loading");
        }
    }

	private void setButtonText(string text)
	{
		TextMesh[] textMeshes = GetComponentsInChildren<TextMesh>();
		foreach(TextMesh t in textMeshes)
		{
			t.text = text;
		}
	}

	
	public void PopOutButtonWithAnimation()
	{
		// Renderers and colliders are enabled before playing, so the button is visible and
		// touchable for the whole animation.
		enableButton();
		AnimationHelper.SetToPercentageAndPlay(this.animation,0f);
	}
	
	public void enableButton()
	{
		setRenderers(true);
		setColliders(true);
	}
	
	public void disableButton()
	{
		setRenderers(false);
		setColliders(false);
	}
	
	private void setRenderers(bool renderersEnabled)
	{
		Renderer[] renderers = GetComponentsInChildren<Renderer>();
		foreach(Renderer r in renderers)
		{
			r.enabled = renderersEnabled;
		}
	}
	
	private void setColliders(bool collidersEnabled)
	{
		Collider[] colliders = GetComponentsInChildren<Collider>();
		foreach(Collider coll in colliders)
		{
			coll.enabled = collidersEnabled;
		}
	}
}
