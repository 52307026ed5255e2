/*
 * Runs a logo splash as a state machine polled in LateUpdate. It plays the logo animation from the
 * start and loads the Intro scene when the animation finishes. Once loading ends, it swaps the
 * pieces for the complete logo sprite and fades that out with iTween. Finally it notifies an
 * optional target and destroys itself. DontDestroyOnLoad keeps it alive across the scene load.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZenleTixLogoScript : MonoBehaviour {

	private State state = State.Starting;
	private GameObject onCompleteTarget;
	
	private tk2dSprite logoSpriteComplete;
	private List<tk2dSprite> logoSpritePieces;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);

		// Splits the child sprites into the complete logo and the list of pieces, which
		// ShowSpriteLogoComplete hides before the fade.
		if (state == State.Starting) {
			logoSpriteComplete = transform.FindChild("LogoComplete").GetComponent<tk2dSprite>();
			List<tk2dSprite> spritePieces = new List<tk2dSprite>(GetComponentsInChildren<tk2dSprite>());
			spritePieces.Remove(logoSpriteComplete);
			logoSpritePieces = spritePieces;
		}

	}
	
	// Update is called once per frame
	void LateUpdate () {
		switch (state) {
		case State.Starting :
			AnimationHelper.SetToPercentageAndPlay(animation, 0);
			state = State.AnimatingIn;
			break;
		case State.AnimatingIn :
			if (!animation.isPlaying) {
				LoadIntro();
				state = State.LoadingLevel;
			}
			break;
		case State.LoadingLevel :
			if (!Application.isLoadingLevel) {
				FadeOutLogo();
				state = State.AnimatingOut;
			}
			break;
		// The object waits here while iTween drives FadeOutLogoUpdate. OnAnimationComplete then
		// moves the state to Destroying.
		case State.AnimatingOut :
			// nothing to do
			break;
		case State.Destroying :
			OnComplete();
			Destroy(gameObject);
			break;
		}
	}

	private void LoadIntro () {
		Application.LoadLevel("Intro");
	}

	private void FadeOutLogo ()
	{
		ShowSpriteLogoComplete ();
		// Tweens a value linearly from 1 to 0 over one second. Each value goes to
		// FadeOutLogoUpdate as the sprite's alpha, and OnAnimationComplete is called on this
		// object at the end.
		object[] args = new object[] {
			"time", 1.0f,
			"from", 1.0f,
			"to", 0.0f,
			"easetype", iTween.EaseType.linear,
			"onupdate", "FadeOutLogoUpdate",
			"onupdatetarget", this.gameObject,
			"oncomplete", "OnAnimationComplete",
			"oncompletetarget", this.gameObject
		};
		
		iTween.ValueTo(this.gameObject, iTween.Hash(args));
	}
	
	private void FadeOutLogoUpdate (float fadeValue)
	{
		Color c = logoSpriteComplete.color;
		logoSpriteComplete.color = new Color(c.r, c.g, c.b, fadeValue);
	}

	private void ShowSpriteLogoComplete()
	{
		logoSpritePieces.ForEach (spritePiece=>spritePiece.renderer.enabled = false);
		logoSpriteComplete.renderer.enabled = true;
	}

	private void OnAnimationComplete ()
	{
		state = State.Destroying;
	}

	public void SetOnCompleteTarget (GameObject onCompleteTarget) {
		this.onCompleteTarget = onCompleteTarget;
	}

	private void OnComplete () {
		if (onCompleteTarget != null) {
			// The message goes to onCompleteTarget, with onCompleteTarget as the argument. Nothing is
			// sent when no target was set.
			onCompleteTarget.SendMessage("OnLogoAnimationComplete", onCompleteTarget, SendMessageOptions.DontRequireReceiver);
		}
	}

	private enum State {
		Starting,
		AnimatingIn,
		LoadingLevel,
		AnimatingOut,
		Destroying
	}
}
