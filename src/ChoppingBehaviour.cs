/*
 * Chops one vegetable sprite a slice at a time. Each doChop plays a sound, cuts the sprite down by
 * chopPercent, shifts the hand and knife by the amount the mesh shrank, and adds a slice. The hand
 * and knife are parented to the vegetable while it lives. They are handed back to the chop
 * mini-game before the vegetable destroys itself at limitPercent.
 */
using UnityEngine;

public class ChoppingBehaviour : MonoBehaviour
{
	SpriteCutter spriteCutter;
	SoundBehavior soundBehavior;
	ChopKnifeBehaviour knife;
	ChopHandBehaviour hand;
	
	/// <summary>
	/// Shared by all instances and advanced once per finished vegetable: 1 plays the carrot sound,
	/// 3 the onion clip, and any other value the mushroom sound.
	/// </summary>
	static int vegetableSoundIndex = 1;
	
	public bool roundChopping;
	public bool keepSlicesAfterChop;
	public AudioClip chopOnionClip;
	
	public float chopPercent = 0.05f;
	public float limitPercent = 0.15f;
	/// <summary>
	/// Fraction of the sprite left; with the defaults each chop takes 0.05, so it falls to the 0.15
	/// limit after about 17 chops.
	/// </summary>
	float currentPercent = 1;
	
	public float roundChoppingAfterPercent = 0.5f;
	
	// Use this for initialization
	void Start ()
	{
		// An AudioSource is needed for the onion clip played through audio.PlayOneShot.
		if (gameObject.GetComponent<AudioSource> () == null) {
			gameObject.AddComponent <AudioSource>();
		}		
		
		soundBehavior = (SoundBehavior)FindObjectOfType (typeof(SoundBehavior));
		
		spriteCutter = GetComponent<SpriteCutter> ();
		knife = (ChopKnifeBehaviour)FindObjectOfType (typeof(ChopKnifeBehaviour));
		hand = (ChopHandBehaviour)FindObjectOfType (typeof(ChopHandBehaviour));
		
		attachHandAndKnife ();
	}

	void attachHandAndKnife ()
	{
		knife.transform.parent = transform;
		hand.transform.parent = transform;
	}

	void detachHandAndKnife ()
	{
		ChopMiniGameBehaviour chopMiniGame = (ChopMiniGameBehaviour)FindObjectOfType (typeof(ChopMiniGameBehaviour));
		knife.transform.parent = chopMiniGame.transform;
		hand.transform.parent = chopMiniGame.transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	/// <summary>
	/// The order matters: completeChopping can destroy the object and move its slices out, so
	/// setRoundChopping leaves a finished vegetable alone.
	/// </summary>
	public void doChop ()
	{
		showChopping ();
		completeChopping ();
		setRoundChopping ();
	}

	void showChopping ()
	{
		if (vegetableSoundIndex == 1) {
			soundBehavior.playOneShotByType (SoundBehavior.SoundEnum.S011CHOPCARROT);
		} else if (vegetableSoundIndex == 3) {
			audio.PlayOneShot (chopOnionClip);
		} else {
			soundBehavior.playOneShotByType (SoundBehavior.SoundEnum.S012CHOPMUSHROOM);	
		}
		
		currentPercent -= chopPercent;
		Vector3 previousBoundsExtents = GetComponent<MeshFilter> ().mesh.bounds.extents;
		
		spriteCutter.cut (currentPercent);
		
		Vector3 boundsDifference = (previousBoundsExtents - GetComponent<MeshFilter> ().mesh.bounds.extents);
		moveHandAndKnife (boundsDifference);

		GetComponentInChildren<ChopSlicesBehaviour> ().addSlice ();

	}

	void moveHandAndKnife (Vector3 boundsDifference)
	{
		// Extents are half sizes, so twice the change is how far the cut edge moved; the sign
		// follows the cut direction.
		if (spriteCutter.doVerticalCut) {
			knife.transform.localPosition = knife.transform.localPosition + 2 * boundsDifference;
			hand.transform.localPosition = hand.transform.localPosition + 2 * boundsDifference;
		} else {
			knife.transform.localPosition = knife.transform.localPosition - 2 * boundsDifference;
			hand.transform.localPosition = hand.transform.localPosition - 2 * boundsDifference;
		}
	}

	void completeChopping ()
	{
		if (currentPercent <= limitPercent) {
			GetComponent<Renderer>().enabled = false;

			// Hand, knife and kept slices are moved out first because destroying this object also
			// destroys its children.
			detachHandAndKnife ();
			tryKeepSlices ();

			Destroy (gameObject);
		}
	}

	// need to extract slices before destroy

	void tryKeepSlices ()
	{
		vegetableSoundIndex++;
		
		if (keepSlicesAfterChop) {
			ChopMiniGameBehaviour chopMiniGame = (ChopMiniGameBehaviour)FindObjectOfType (typeof(ChopMiniGameBehaviour));
			
			ChopSlicesBehaviour slices = GetComponentInChildren<ChopSlicesBehaviour> ();
			
			slices.transform.parent = chopMiniGame.transform;
		}
	}

	void setRoundChopping ()
	{
		// With round chopping, slices are told to go back on every chop from 0.5 left, for example
		// after 10 chops, down to just above the limit.
		if (currentPercent <= roundChoppingAfterPercent && roundChopping && currentPercent > limitPercent) {
			GetComponentInChildren<ChopSlicesBehaviour> ().setGoBack (true);
		}
	}
}
