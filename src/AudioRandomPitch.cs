using UnityEngine;

public class AudioRandomPitch : MonoBehaviour {
	
	public float minPitch = 0.9f;
	public float maxPitch = 1.1f;
	
	private bool wasPlaying;
	
	// Use this for initialization
	void Start () 
	{
		Reset();
		wasPlaying = audio.isPlaying; // setting it false stopped working, important for loop clips
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A new pitch between minPitch and maxPitch is chosen on every start and every stop, so
		// each play sounds different.
		if(audio.isPlaying != wasPlaying) 
		{
			wasPlaying = audio.isPlaying;
			Reset();
		}
	}
	
	void Reset() 
	{
		float newPitch = Random.Range(minPitch,maxPitch);
		audio.pitch = newPitch;
	}
}
