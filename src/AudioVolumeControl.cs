/*
 * Scales an AudioSource's volume by three factors: a global sound or music level, a per-object
 * maxVolume and a per-object fade factor. Every started instance joins a static list, so the
 * static setters can push new global levels to all of them. While fading, Update moves the fade
 * factor toward its target at a fixed rate and reapplies the volume each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioVolumeControl : MonoBehaviour {

	private static List<AudioVolumeControl> instances;

	private static float soundVolume = 1f;
	private static float musicVolume = 1f;

	public bool isMusic;
	public float maxVolume = 1f;

	private float fadeVolume = 1f;
	private float fadeTarget = 1f;
	private float fadeSpeed;
	private bool fading;

	private bool destroyAfterFade;

	private static void tryCreateInstanceList ()
	{
		if (instances == null)
			instances = new List<AudioVolumeControl> ();
	}

	/// <summary>
	/// The list is made in Awake so it exists before any Start adds to it. The static setters also
	/// create it, in case they run before any instance has woken.
	/// </summary>
	void Awake () {
		tryCreateInstanceList ();
	}

	// Use this for initialization
	void Start () {
		instances.Add (this);
		_setSoundVolume (soundVolume);
		_setMusicVolume (musicVolume);
	}
	
	// Update is called once per frame
	void Update () {
		if (fading) {
			if (Mathf.Approximately (fadeVolume, fadeTarget)) {
				fading = false;
				if (fadeTarget == 0 && destroyAfterFade) {
					Destroy (gameObject);
				}
			} else {
				// This is a linear step toward the target, clamped so it cannot overshoot. On the
				// next frame the Approximately check ends the fade.
				fadeVolume += fadeSpeed*Time.deltaTime;
				if (fadeSpeed>0) {
					fadeVolume = Mathf.Min(fadeVolume, fadeTarget);
				} else {
					fadeVolume = Mathf.Max(fadeVolume, fadeTarget);
				}
				_setMusicVolume (musicVolume);
				_setSoundVolume (soundVolume);
			}
		}
	}

	void OnDestroy () {
		instances.Remove (this);
	}



	public static void SetSoundVolume (float v) {
		soundVolume = v;
		tryCreateInstanceList();
		instances.ForEach (vc=>vc._setSoundVolume(v));
	}

	public static void SetMusicVolume (float v) {
		musicVolume = v;
		tryCreateInstanceList();
		instances.ForEach (vc=>vc._setMusicVolume(v));
	}

	public static float getSoundVolume () {
		return soundVolume;
	}

	public static float getMusicVolume () {
		return musicVolume;
	}

	void _setSoundVolume (float v) {
		if (!isMusic) {
			AudioSource aSource = GetComponent<AudioSource>();
			if (aSource!=null) {
				// Example: a sound level of 0.5, fade factor 0.4 and maxVolume 1 give a volume of
				// 0.2.
				aSource.volume = v*fadeVolume*maxVolume;
			}
		}
	}

	void _setMusicVolume (float v) {
		if (isMusic) {
			AudioSource aSource = GetComponent<AudioSource>();
			if (aSource!=null) {
				aSource.volume = v*fadeVolume*maxVolume;
			}
		}
	}

	public void FadeIn (float duration) {
		float f = 1 - fadeVolume;
		fadeSpeed = f / duration;
		fadeTarget = 1;
		fading = true;

	}

	public void FadeOut (float duration, bool destroyAfter) {
		destroyAfterFade = destroyAfter;
		fadeSpeed = -fadeVolume / duration;
		fadeTarget = 0;
		fading = true;
	}

	public void SetRelativeVolume (float v) {
		fadeVolume = v;
		_setMusicVolume (musicVolume);
		_setSoundVolume (soundVolume);
	}

	public float GetRelativeVolume () {
		return fadeVolume;
	}
}
