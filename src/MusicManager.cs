/*
 * Plays looping music from Resources under "music/" on a new GameObject, fading it in while every
 * track started earlier fades out. StartMusicFor asks the supplier set by SetClipNameSupplier for
 * a clip name, so the supplier must be set first; invoking a null one throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicManager
{
	public static float maxVolume = 1f;
	static float FadeDuration = 3f;
	static List<GameObject> activeMusic;
	static MusicClipNameSupplier clipSupplier;

	public MusicManager ()
	{
	}

	public static void SetClipNameSupplier (MusicClipNameSupplier supplier)
	{
		clipSupplier = supplier;
	}

	public static void StartMusicFor (string sceneName)
	{
		if (activeMusic == null)
			activeMusic = new List<GameObject> ();

		string clipName = clipSupplier.Invoke (sceneName);
		PlayClip (clipName);
	}

	public static void PlayClip (string clipName)
	{
		if (activeMusic == null)
			activeMusic = new List<GameObject> ();

		AudioClip musicClip = Resources.Load ("music/" + clipName) as AudioClip;
		GameObject musicHolder = new GameObject ("music");
		// Keeps the track playing across scene loads.
		GameObject.DontDestroyOnLoad (musicHolder);
		AudioSource source = musicHolder.AddComponent<AudioSource> ();
		source.playOnAwake = false;
		source.clip = musicClip;
		// Starts silent so FadeIn ramps up from zero.
		source.volume = 0f;
		source.loop = true;
		source.Play ();

		AudioVolumeControl control = musicHolder.AddComponent<AudioVolumeControl> ();
		control.isMusic = true;
		control.maxVolume = maxVolume;
		control.SetRelativeVolume (0f);
		control.FadeIn (FadeDuration);
		// Runs before the new holder is added, so only older tracks fade out.
		activeMusic.ForEach (g => g.GetComponent<AudioVolumeControl> ().FadeOut (FadeDuration, true));
		activeMusic.Clear ();
		activeMusic.Add (musicHolder);
	}

}
