/*
 * Shows the promoted game's image on this screen object. It plays a loading animation until the
 * persistent CrossPromotionScript reports hasLoaded, then puts the localized custom text on all
 * child text meshes and the downloaded texture on the PromotionalImage child. A touch opens the
 * promotional link when one is set. The screen's own animation plays only while the saved
 * showPromotion setting is on.
 */
using System.Collections.Generic;
using UnityEngine;

public class screenPromotionScript : MonoBehaviour {
	
	
	private CrossPromotionScript crossPromotionScript;
	private ScreenState state;
	
	private enum ScreenState{
		SCREENEMPTY = 0,
		SCREENFULL,
	}
	
	// Use this for initialization
	void Start ()
	{
		state = ScreenState.SCREENEMPTY;

		crossPromotionScript = (CrossPromotionScript)FindObjectOfType(typeof(CrossPromotionScript));

		this.LoadingAnimation(true);
		
	}
	
	void Awake(){
		// Setting the animation in Awake places the screen before any Start or Update runs.
		AnimationHelper.SetToPercentage(this.animation, 0f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(crossPromotionScript != null)
		{
			if(crossPromotionScript.hasLoaded)
			{
				// The SCREENEMPTY check makes this run once, because LoadImage switches to
				// SCREENFULL or destroys the object.
				if(state == ScreenState.SCREENEMPTY)
				{
					this.LoadCustomText();
					this.LoadImage();
				}
			}
		}
	}
	
	private void OnTouch(UnityInputDetectorTouch t)
	{
		string pLink = string.Empty;

		if(crossPromotionScript != null)
		{
			pLink = crossPromotionScript.GetPromotionalLink();
		}
			
		if( pLink != null && pLink != string.Empty)
		{
			Debug.Log("Display Link: "+pLink);
			Application.OpenURL(pLink);
		}
	}

	private void LoadCustomText(){
		string customTextForLanguage = crossPromotionScript.GetCustomTextForLanguage(Application.systemLanguage);
		
		// When the table has no text for this language, the meshes keep their own text.
		if(customTextForLanguage != null && customTextForLanguage.Length>0){
			List<tk2dTextMesh> textMeshInObjects = new List<tk2dTextMesh>(GetComponentsInChildren<tk2dTextMesh>());
			foreach(tk2dTextMesh tm in textMeshInObjects){
				tm.text = customTextForLanguage;
				tm.Commit();
			}
		}
	}
	
	private void LoadImage()
	{
		Texture2D texture = crossPromotionScript.GetPromotionalTexture();
	
		if(texture != null)
		{
			// The child is found by a path built from this object's name, so renaming the object
			// breaks the lookup.
			GameObject go = GameObject.Find(this.name + "/PromotionalImage");
			go.renderer.sharedMaterial.mainTexture = texture;
			this.LoadingAnimation(false);
			go.renderer.enabled = true;
			state = ScreenState.SCREENFULL;
		} 
		else 
		{
			// A missing texture removes this whole screen object.
			Destroy(this.gameObject);
		}
	}
	
	private void LoadingAnimation(bool turnOn)
	{
		GameObject loading = GameObject.Find(this.name + "/LoadingImage");

		if(turnOn)
		{
			Debug.Log("PlayAnimation");
			loading.GetComponent<PackedSprite>().Hide(false);
			loading.GetComponent<PackedSprite>().animations[0].loopCycles = -1;
			loading.GetComponent<PackedSprite>().PlayAnim(0);
		}
		else
		{
			Debug.Log("StopAnimation");
			loading.renderer.enabled = false;
		}
	}
	
	public bool IsLoaded(){
		return this.state == ScreenState.SCREENFULL;
	}
	
	public bool IsShowPromotionEnabled(){
		return PersistentStorageManager.data.showPromotion;
	}

	public void PlayScreenAnimation() {
		if(this.AssertShowScreen()){
			AnimationHelper.SetToPercentageAndPlay(this.animation, 0f);
		}
	}
	
	public void ShowScreen(){
		if(this.AssertShowScreen()){
			// ShowScreen and PlayScreenAnimation differ only in the value they pass, 100 against
			// 0.
			AnimationHelper.SetToPercentageAndPlay(this.animation, 100f);
		}
	}
	
	private bool AssertShowScreen(){
		bool result = false;
		
		if(PersistentStorageManager.data.showPromotion){
			result = true;
		}
		return result;
	}

} // Class
