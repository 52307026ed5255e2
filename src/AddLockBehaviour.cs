using UnityEngine;

public class AddLockBehaviour : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	/// <summary>
	/// Shakes the lock as a hint instead of opening anything.
	/// </summary>
	void OnTouchRelease(UnityInputDetectorTouch touch)
	{
		shakeLock();
	}
	
	public void shakeLock()
	{
		// Only restarts when idle, so repeated taps do not reset the shake.
		if(!this.animation.isPlaying)
			this.animation.Play();
	}
}
