/*
 * Drives the promotion tile on the main screen. Start shows a loading animation, and Update polls
 * CrossPromotionScript2 until it has loaded, then either puts the promotional texture on the
 * PromotionalImage child and marks the tile full, or destroys the tile when there is no texture.
 * Show requests from MainScreenOverlay only set a wait state, which Update carries out once the
 * tile is full, so a request made during loading plays when the image arrives. A touch opens the
 * parent lock, and its unlock message loads the cross-promotion scene through the loading scene.
 */
using UnityEngine;

public class ScreenPromotionScript2 : MonoBehaviour {
	public GameObject promoWebViewPrefab;
	
	private enum ScreenState {SCREENEMPTY, SCREENFULL};
	
	private enum WaitState {None, WaitForLoadAndAnimate, WaitForLoadAndShowImmediately};
	
	private CrossPromotionScript2 crossPromotionScript;
	private MainScreenOverlay overlay;
	
	/// <summary>
	/// Pending show request; Update clears it after acting on it.
	/// </summary>
	private WaitState waitState = WaitState.None;
	
    private ScreenState state = ScreenState.SCREENEMPTY;
    private ParentLock parentLock;
    private PromotionScene promotionScene;
	
	private void Awake () {
		AnimationHelper.SetToPercentage (animation, 0);
	}
	
	private void Start () {
		crossPromotionScript = (CrossPromotionScript2) FindObjectOfType (typeof (CrossPromotionScript2));
		
		parentLock = UnityObjectHelper.FindObjectByType<ParentLock>();
        promotionScene = UnityObjectHelper.FindObjectByType<PromotionScene>();
	
		LoadingAnimation (true);
	}
	
	private void Update () {
		if (crossPromotionScript != null) {
			if (crossPromotionScript.hasLoaded && state == ScreenState.SCREENEMPTY) {
				LoadImage ();
			}
		}
		
		// Animate starts the tile animation at position 0, while show-immediately starts it at
		// position 1, its end.
		if (IsLoaded () && waitState == WaitState.WaitForLoadAndAnimate) {
			LoadCustomText ();
			AnimationHelper.SetToPercentageAndPlay (animation, 0);
			waitState = WaitState.None;
		} else if (IsLoaded () && waitState == WaitState.WaitForLoadAndShowImmediately) {
			LoadCustomText ();
			AnimationHelper.SetToPercentageAndPlay (animation, 1);
			waitState = WaitState.None;
		}
	}
	
	private void OnTouch (UnityInputDetectorTouch touch) {
        parentLock.BringParentLock(gameObject);
	}
	
	private void OnParentLockUnlocked() {
        parentLock.HideWindow();  
        LoadingScreenBehaviour.nextScene = "Crosspromotion";
        Application.LoadLevelAdditive ("loading");
	}

	private void LoadCustomText ()
	{
		// Null or empty text leaves the labels as they are; otherwise every text mesh of both
		// kinds under the tile gets the same text.
		string customText = CrossPromotionScript2.GetCustomTextForLanguage (Application.systemLanguage, "moreapps");
						
		if (customText != null && customText.Length > 0) {
			var multiFontTextMeshes = new System.Collections.Generic.List<tk2dMultiFontTextMesh> (GetComponentsInChildren<tk2dMultiFontTextMesh> ());
							
			foreach (var textMesh in multiFontTextMeshes) {
				textMesh.text = customText;
				textMesh.Commit ();
			}
							
			var textMeshes = new System.Collections.Generic.List<tk2dTextMesh> (GetComponentsInChildren<tk2dTextMesh> ());
							
			foreach (var textMesh in textMeshes) {
				textMesh.text = customText;
				textMesh.Commit ();
			}
		}
	}
	
	private void LoadImage () {
		Texture2D promotionalTexture = crossPromotionScript.GetPromotionalTexture();
		if (promotionalTexture != null) {
			GameObject go = GameObject.Find (name + "/PromotionalImage");
			TexturePlane plane = go.GetComponent<TexturePlane>();
			if (plane != null) {
				plane.UpdateNow();
			} else {
				Debug.Log ("!!!!No textureplane");
			}
			go.renderer.sharedMaterial.mainTexture = promotionalTexture;
			
			LoadingAnimation(false);	
			
			go.renderer.enabled=true;
			state = ScreenState.SCREENFULL;
		} else {
			// With no texture the tile removes itself instead of staying empty.
			Destroy(gameObject);
		}
	}
	
	private void LoadingAnimation ( bool turnOn) {
		GameObject loadingSprite = GameObject.Find (name + "/LoadingImage");
		if (turnOn) {
			Debug.Log ("PlayAnimation");
			loadingSprite.renderer.enabled=true;
			loadingSprite.GetComponent<tk2dAnimatedSprite>().Play();
		} else {
			Debug.Log ("StopAnimation");
			loadingSprite.renderer.enabled=false;
		}		
	}
	
	public bool IsLoaded () {
		return state == ScreenState.SCREENFULL;
	}
	
	public void PlayScreenAnimation () {
        waitState = WaitState.WaitForLoadAndAnimate;
	}
	/// <summary>
	/// If the texture is already available, the tile jumps to its end state as soon as it is full;
	/// otherwise it animates in.
	/// </summary>
	public void ShowScreen () {
		crossPromotionScript = (CrossPromotionScript2) FindObjectOfType (typeof (CrossPromotionScript2));

		if( crossPromotionScript.GetPromotionalTexture() != null )
		{
	        waitState = WaitState.WaitForLoadAndShowImmediately;		
		}
		else
		{
			waitState = WaitState.WaitForLoadAndAnimate;
		}
	}
	
	private void OnScreenAnimation() {
		
		transform.FindChild ("PopUpSound").audio.Play ();
	}
	
	private void ShowScreenScaleUP () {
		iTweenParams tp = new iTweenParams ();
		tp.scale = new Vector3 (1f, 1f, 1f);
		tp.time = 0.3F;
		iTween.ScaleTo (gameObject, tp.ToHash ());
	}

	private void HideScreen () {
		transform.localScale = Vector3.zero;
	}
}
