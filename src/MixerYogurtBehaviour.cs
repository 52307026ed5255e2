/*
 * Drives the yogurt sprites inside the mixer. The plain yogurt layer plays a fill-in animation
 * (index 0), and its completion tells the mixer it holds yogurt; a mixing animation (index 1)
 * follows. Once fruit is mixed in, the plain layer is hidden, and the layer for the chosen fruit
 * shows and plays the animation for the given mixing stage, which can be paused and resumed. Start
 * caches each layer's PackedSprite and the scene's mixer, so the other methods depend on Start
 * having run.
 */
using UnityEngine;

public class MixerYogurtBehaviour : MonoBehaviour 
{
    public GameObject yogurtBlueberry;
    public GameObject yogurtKiwi;
    public GameObject yogurtStrawberry;
    public GameObject yogurt;
    private PackedSprite yogurtBlueberrySprite;
    private PackedSprite yogurtKiwiSprite;
    private PackedSprite yogurtStrawberrySprite;
    private PackedSprite yogurtSprite;
    private MixerBehaviour mixer;

	// Use this for initialization
	void Start () 
    {
        this.yogurtBlueberrySprite = this.yogurtBlueberry.GetComponentInChildren<PackedSprite>();
        this.yogurtKiwiSprite = this.yogurtKiwi.GetComponentInChildren<PackedSprite>();
        this.yogurtStrawberrySprite = this.yogurtStrawberry.GetComponentInChildren<PackedSprite>();
        this.yogurtSprite = this.yogurt.GetComponentInChildren<PackedSprite>();
        this.mixer = (MixerBehaviour)FindObjectOfType(typeof(MixerBehaviour));
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void showFillInAnimation()
    {
        // The delegate is registered before PlayAnim so that the mixer's yogurt flag changes only
        // when the fill-in animation completes, not when it starts.
        this.yogurtSprite.SetAnimCompleteDelegate(this.setIsFilledIn);
        this.yogurtSprite.PlayAnim(0);
    }

    private void setIsFilledIn(SpriteRoot spriteRoot)
    {
        this.mixer.setHasYogurt(true);
    }

    public void showMixingAnimation()
    {
        this.yogurtSprite.PlayAnim(1);
    }

    public void showMixingFruitAnimation(int mixingStage, YogurtFruitBehaviour.YogurtFruitType fruitType)
    {
        // The plain layer is hidden whatever the fruit type, so a type outside the three cases
        // leaves no yogurt layer visible.
        this.yogurt.renderer.enabled = false;

        if(fruitType == YogurtFruitBehaviour.YogurtFruitType.Blueberry)
        {
            this.yogurtBlueberry.renderer.enabled = true;
            // mixingStage is used directly as the animation index on the fruit sprite.
            this.yogurtBlueberrySprite.PlayAnim(mixingStage);
        }
        else if(fruitType == YogurtFruitBehaviour.YogurtFruitType.Kiwi)
        {
            this.yogurtKiwi.renderer.enabled = true;
            this.yogurtKiwiSprite.PlayAnim(mixingStage);
        }
        else if(fruitType == YogurtFruitBehaviour.YogurtFruitType.Strawberry)
        {
            this.yogurtStrawberry.renderer.enabled = true;
            this.yogurtStrawberrySprite.PlayAnim(mixingStage);
        }
    }

    public void pauseMixingFruitAnimation(YogurtFruitBehaviour.YogurtFruitType fruitType)
    {
        if(fruitType == YogurtFruitBehaviour.YogurtFruitType.Blueberry)
        {
            this.yogurtBlueberrySprite.PauseAnim();
        }
        else if(fruitType == YogurtFruitBehaviour.YogurtFruitType.Kiwi)
        {
            this.yogurtKiwiSprite.PauseAnim();
        }
        else if(fruitType == YogurtFruitBehaviour.YogurtFruitType.Strawberry)
        {
            this.yogurtStrawberrySprite.PauseAnim();
        }
    }

    public void unpauseMixingFruitAnimation(YogurtFruitBehaviour.YogurtFruitType fruitType)
    {
        if(fruitType == YogurtFruitBehaviour.YogurtFruitType.Blueberry)
        {
            // Resuming replays whichever animation is current on the fruit sprite, so the stage
            // set by showMixingFruitAnimation is kept without the caller passing it again.
            int mixingStage = this.yogurtBlueberrySprite.GetCurAnim().index;
            this.yogurtBlueberrySprite.PlayAnim(mixingStage);
        }
        else if(fruitType == YogurtFruitBehaviour.YogurtFruitType.Kiwi)
        {
            int mixingStage = this.yogurtKiwiSprite.GetCurAnim().index;
            this.yogurtKiwiSprite.PlayAnim(mixingStage);
        }
        else if(fruitType == YogurtFruitBehaviour.YogurtFruitType.Strawberry)
        {
            int mixingStage = this.yogurtStrawberrySprite.GetCurAnim().index;
            this.yogurtStrawberrySprite.PlayAnim(mixingStage);
        }
    }
}
