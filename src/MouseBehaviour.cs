/*
 * A mouse that starts caught and idle. The cheese plate's touch calls StartMouseRun, which clears
 * beenCaught and plays "RunInMouse". Touching the mouse while it is not caught plays a touch sound
 * and a smoke puff, hides the mouse, stops its animation and marks it caught again. When the
 * "GrabCheese" sprite animation ends, the completion delegate starts "RunAwayWithCheese".
 */
using UnityEngine;

public class MouseBehaviour : MonoBehaviour {


	private PackedSprite mouseEffect;
	private PackedSprite plate;
	private PackedSprite mouse;
	public AudioClip mouseEatClip;
	public AudioClip mouseRunClip;
	public AudioClip mouseTouchClip;

	// Use this for initialization
	void Start () {
		// Starts true, so the first plate touch is what sets the mouse running.
		this.beenCaught = true;

		this.mouseEffect = this.transform.FindChild("MouseEffects").GetComponent<PackedSprite>();
		this.plate = this.transform.parent.Find("PlateOfCheese").GetComponent<PackedSprite>();
		this.mouse = this.transform.parent.Find("Mouse").GetComponent<PackedSprite>();
	
		HideCheese();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only this class changes it; true means the mouse is idle and can be started again.
    /// </summary>
    public bool beenCaught { get; private set; }

	private void OnTouch(UnityInputDetectorTouch t)
	{
		//If mouse was caught and made his animation return to wait after animation
		//but stop when we touch the plate of cheese
		if(this.beenCaught == false)
		{
			this.audio.Stop();
			this.audio.PlayOneShot(this.mouseTouchClip);
		
			this.PlaySmokeEffectAndDisappear();

			//This stops a animation
			this.animation.Stop();
		}
	}
	
	public void StartMouseRun()
	{
		//Set state to beenCaught = false
		this.beenCaught = false;
		this.PlayRunInAnimation();

	}
	
	public void PlayRunInAnimation()
	{
		// A run-in that is already playing is not restarted.
		if(! this.animation.isPlaying){
			this.animation.Play("RunInMouse");
		}
	}

	private void HideCheese()
	{
		plate.PlayAnim(0,0);
	}

	private void ShowCheese()
	{
		plate.RevertToStatic();
	}

	private void PlaySmokeEffect()
	{
		mouse.Hide(false);
		mouseEffect.Hide(false);
		mouseEffect.PlayAnim(0);
	}

	private void PlaySmokeEffectAndDisappear()
	{
		mouseEffect.Hide(false);
		mouseEffect.PlayAnim(0);
		mouse.Hide(true);
        //Reset State
        this.beenCaught = true;
    }

	private void PlayMouseRunning()
	{
		this.audio.clip = this.mouseRunClip;
		this.audio.Play();
		mouse.Hide(false);
		mouse.PlayAnim(0);
	}

	private void PlayMouseStealingCheese()
	{
		this.audio.Stop();
		this.audio.clip = this.mouseEatClip;
		this.audio.Play();
		mouse.PlayAnim(1);
		// The delegate fires when the current sprite animation finishes.
		mouse.SetAnimCompleteDelegate(MouseRunningAwayDel);

	}

	private void PlayMouseRunningWithCheese()
	{
		this.audio.Stop();
		this.audio.clip = this.mouseRunClip;
		this.audio.Play();
		mouse.PlayAnim(2);
	}

	private void MouseRunningAwayDel(SpriteBase sb)
	{
		// The name check means only the end of "GrabCheese" starts the run away.
		if(this.mouse.GetCurAnim().name == "GrabCheese"){
			this.animation.Play("RunAwayWithCheese");
		}
	}
}
