/*
 * A spider that hangs on screen, blinks every 150 frames, and after a wait climbs off, then drops
 * back after a further delay. Both delays are frame counts that Update advances, so their real
 * length depends on frame rate. Each touch resets the wait and moves to the next sprite animation,
 * with a smoke puff, a sound and happy sounds from clients on floor 2. The third touch hides the
 * spider and web until the next drop.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpiderBehaviour : MonoBehaviour {
	
	/// <summary>
	/// Frames the spider stays down before "SpiderUp" plays.
	/// </summary>
	private const int spiderWaitMAX = 450;
	/// <summary>
	/// Frames it stays off screen before "SpiderDown" plays.
	/// </summary>
	private const int spiderDropMAX = 300;
	
    private PackedSprite packedSprite;
	private int spiderIndex;
	private GameObject web;
	private int spiderDropCount;
	private int spiderWaitCount;
	private Animation animation;
	private PackedSprite smokeEffect;
	private bool spiderOffScreen;
	public AudioClip spiderTouchedSound;

	// Use this for initialization
	void Start () {
		packedSprite = this.GetComponent<PackedSprite>();
		web = this.transform.parent.Find("Web").gameObject;
		smokeEffect = this.transform.parent.Find("SpiderEffects").gameObject.GetComponent<PackedSprite>();
		animation = this.gameObject.transform.parent.gameObject.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		if(spiderOffScreen)
		{
			PlayDropDownAnimation();
		}else{
			WaitingBeforeHide();
		}
	}

	
 	private void OnTouch(UnityInputDetectorTouch t)
	{
		spiderWaitCount = 0;
		SwitchSpiderOrHide();
	}
	
	private void SwitchSpiderOrHide()
	{		
		//prevent to much switches and animational effects
		spiderIndex = spiderIndex + 1;

        // Effects play only on the first three touches of a visit; later touches still raise
        // spiderIndex.
        if (!spiderOffScreen && spiderIndex <= 3)
        {
            smokeEffect.Hide(false);
            smokeEffect.PlayAnim(0);
            this.audio.PlayOneShot(spiderTouchedSound);

            doAnimalReaction();
        }

		// Touches one and two switch to animations 1 and 2; the third, with spiderIndex at 3,
		// hides the spider.
		if(spiderIndex < 3)
		{
			packedSprite.PlayAnim(spiderIndex,0);
		}else{
			HideTheSpider(true);
		}
	}

    private void doAnimalReaction()
    {
        List<RestaurantClientBehaviour> animalsOnScreen = MainBehaviour.findClientsByFloorId(2);
        foreach (RestaurantClientBehaviour animal in animalsOnScreen)
        {
			animal.playHappySound();
        }
    }

	private void PlayDropDownAnimation()
	{
		if(spiderDropCount > spiderDropMAX)
		{
			// Bringing it back also unhides it and resets the touch count and the sprite
			// animation.
			animation.Play("SpiderDown");
			HideTheSpider(false);
			spiderIndex = 0;
			spiderDropCount = 0;
			packedSprite.PlayAnim(0,0);
			spiderOffScreen = false;
		}else{
			spiderDropCount = spiderDropCount + 1;			
		}
	}
	
	private void WaitingBeforeHide()
	{   
        // Blinks at counts 0, 150, 300 and 450 unless a sprite animation is already running.
        if (spiderWaitCount % 150 == 0 && !packedSprite.IsAnimating())
        {
            SpiderBlinks();
        }

		// The check is strict, so "SpiderUp" plays at a count of 451, and then counting restarts.
		if(spiderWaitCount > spiderWaitMAX)
        {			
			animation.Play("SpiderUp");
			spiderWaitCount = 0;
            spiderOffScreen = true;
        }

        spiderWaitCount++;
	}
	private void SpiderBlinks()
	{
        // No blink once hidden, as index 3 and above are never played.
        if (spiderIndex < 3)
        {
            packedSprite.PlayAnim(spiderIndex);
        }
	}
	private void HideTheSpider(bool turnoff)
	{
		packedSprite.Hide(turnoff);
		web.GetComponent<PackedSprite>().Hide(turnoff);
	}
}
