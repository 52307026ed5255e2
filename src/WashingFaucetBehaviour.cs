using UnityEngine;

public class WashingFaucetBehaviour : MonoBehaviour {
	/// <summary>
	/// Only this class sets the faucet state; the manager turns it on and off.
	/// </summary>
	public bool IsFaucetOn{get; private set;}

	public AudioClip waterTapOnClip;
	public AudioClip waterRunningClip;

	private GameObject bubbleStream;
	private GameObject faucetWater;
	private GameObject tap;

	private SoundBehavior soundBehavior;

	// Use this for initialization
	void Start () {
		soundBehavior = (SoundBehavior)FindObjectOfType (typeof(SoundBehavior));

		// FindChild returns null for a missing name, so these three child names must exist or
		// Start throws.
		bubbleStream = transform.FindChild ("BubbleStream").gameObject;
		faucetWater = transform.FindChild ("FaucetWater").gameObject;
		tap = transform.FindChild ("Tap").gameObject;

		IsFaucetOn = false;
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void TurnOnWater()
	{
		Debug.Log ("TurnOn");
        this.soundBehavior.stopClip();
        audio.clip = waterTapOnClip;
        audio.Play();
        tap.GetComponent<PackedSprite>().PlayAnim(0);

		faucetWater.GetComponent<PackedSprite> ().Hide (false);
		faucetWater.GetComponent<PackedSprite> ().PlayAnim (0);

		bubbleStream.GetComponent<ParticleEmitter> ().emit = true;
		IsFaucetOn = true;
	}

	public void TurnOffWater()
	{
        this.soundBehavior.playClipByType(SoundBehavior.SoundEnum.S032WATERTAPOFF);

		tap.GetComponent<PackedSprite>().RevertToStatic();

		bubbleStream.GetComponent<ParticleEmitter>().emit = false;

		faucetWater.GetComponent<PackedSprite>().PlayAnim(2);

		IsFaucetOn = false;
	}

	public void UnderTap(bool isUnder)
	{
		if(isUnder)
		{
			// The running-water source is stopped while a plate is under the tap, and the shared
			// splash clip plays only if nothing is already playing on the sound player.
			audio.Stop();
            // Avoid playing the sound effect the second time
            if(!this.soundBehavior.isAudioPlaying())
            {
                this.soundBehavior.playClipByType(SoundBehavior.SoundEnum.S031WATERSPLASH);
                Debug.Log("water Splash");
            }
			faucetWater.GetComponent<PackedSprite>().DoAnim(1);
		}
		else 
		{
			// Once the plate leaves the tap, the running loop and the flowing water start again
			// only if the local source is silent. This keeps them from restarting every frame.
			if(!audio.isPlaying)
			{
				audio.clip = waterRunningClip;
				audio.Play();
				Debug.Log("Water Running");
				// Faucet water animations: index 0 is flowing, 1 is splashing on the plate, 2 is
				// turning off.
				faucetWater.GetComponent<PackedSprite>().PlayAnim(0, 2);
			}
		}
	}
}
