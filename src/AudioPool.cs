/*
 * Start builds maxPlaying child AudioSources for one clip, each with volume control, so the sound
 * can overlap up to that many times. Play starts the first idle source and drops the request when
 * all are busy.
 */
using UnityEngine;
using System.Collections.Generic;


public class AudioPool : MonoBehaviour {

	public AudioClip clip;
	public int maxPlaying = 6;
	private List<AudioSource> pool;

	// Use this for initialization
	void Start () {
		pool = new List<AudioSource>();
		for (int i=0; i<maxPlaying; i++) {
			GameObject clone = new GameObject();
			clone.transform.parent = transform;
			AudioSource audio = clone.AddComponent<AudioSource>();
			audio.playOnAwake = false;
			audio.clip = clip;
			clone.AddComponent<AudioVolumeControl>();
			pool.Add(audio);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void Play() {
		AudioSource theSound = pool.Find(s => !s.isPlaying);
		if (theSound != null) {
			theSound.Play();
		}
	}
}
