/*
 * Closes the mixer lid at most once. A caller schedules the close, and 1.5 seconds later it plays
 * the lid sound and the lock animation, but only if the lid is still open and the mixer reports
 * being full.
 */
using UnityEngine;

public class MixerLockBehaviour : MonoBehaviour {

    private bool isClosed;
    private MixerBehaviour mixer;

	// Use this for initialization
	void Start () 
    {
        mixer = (MixerBehaviour)FindObjectOfType(typeof(MixerBehaviour));
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

	private void OnTouch(UnityInputDetectorTouch t)
	{
	}

    public void invokeCloseLock()
    {
        Invoke("closeLock", 1.5f);
    }

    private void closeLock()
    {
        // A close requested before the mixer is full is dropped here, not retried, so the caller
        // must invoke it again later.
        if(!this.isClosed && mixer.getIsFull())
        {
            SoundBehavior soundBehavior = (SoundBehavior)FindObjectOfType(typeof(SoundBehavior));
            soundBehavior.playOneShotByType(SoundBehavior.SoundEnum.S025CLOSEMIXERLID);
            this.isClosed = true;
            animation.Play();
        }
    }

    public bool isLockClosed()
    {
        return this.isClosed;
    }
}
