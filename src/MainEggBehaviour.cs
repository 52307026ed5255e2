/*
 * Drives the egg cooking in the pan. FillPan reveals and scales the egg and starts the smoke, and
 * each collision with its capsule counts as a stir. Every fifth hit turns on one of the scrambled
 * egg pieces found at start. Every 30 hits, the collider shrinks, an extra piece and a smoke poof
 * are added, and the egg frame advances until the last frame switches to the finished animation.
 */
using UnityEngine;

public class MainEggBehaviour : MonoBehaviour {
	
	public bool IsFillingPan { get; private set; }
	private bool isCooking;
	public bool IsEggCooked { get; private set; }
	private int count;
	private int eggCount;
	private int mainEggIndex;
	
	private CapsuleCollider collider;
	private ScrambledEggBehaviour[] scrambledEggs;
	private WokSmokeBehaviour smoke;
	private WokSmokePoofBehaviour smokePoofs;
	private SoundBehavior soundBehaviour;
	
	// Use this for initialization
	void Start () {
		IsFillingPan = false;
		IsEggCooked = false;
		scrambledEggs = (ScrambledEggBehaviour[])ScrambledEggBehaviour.FindObjectsOfType(typeof(ScrambledEggBehaviour));
		collider = (CapsuleCollider)gameObject.collider;
		smoke = (WokSmokeBehaviour)FindObjectOfType(typeof(WokSmokeBehaviour));
		smokePoofs = (WokSmokePoofBehaviour)FindObjectOfType(typeof(WokSmokePoofBehaviour));
		soundBehaviour = (SoundBehavior) FindObjectOfType(typeof(SoundBehavior));
		
		Debug.Log("Egg Count: " + scrambledEggs.Length);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void FillPan()
	{
		IsFillingPan = true;
		GetComponent<PackedSprite>().Hide(false);
		iTween.ScaleTo(gameObject, new Vector3(1.0f,1.0f,1.0f), 3.0f);
		collider.enabled = true;
		smoke.showSmoke();
	}
	
	/// <summary>
	/// Plays the current index and then increments it, whereas CookEggAnimation increments first
	/// and then plays.
	/// </summary>
	public void SetMainEggIndex()
	{
		GetComponent<PackedSprite>().PlayAnim(0,mainEggIndex);
		mainEggIndex++;
	}
	
	public void CookEggAnimation()
	{
		if(!isCooking)
		{
			isCooking = true;
		}
		
		// Frames stop at index 5. When mainEggIndex is already 5, the next call finishes cooking
		// instead of advancing.
		if(mainEggIndex + 1 > 5)
		{
			FinishCookingAnimation();
		}
		else
		{
			mainEggIndex++;
			GetComponent<PackedSprite>().PlayAnim(0,mainEggIndex);
		}
	}
	
	public void SpawnScrambledEgg()
	{
		// Once every piece has been turned on, further calls do nothing.
		if(eggCount < scrambledEggs.Length){
			scrambledEggs[eggCount].TurnOn();
			eggCount++;	
		}
		
	}
	
	public void FinishCookingAnimation()
	{
		IsEggCooked = true;
		isCooking = false;
		GetComponent<PackedSprite>().PlayAnim(1,0);
	}
	
	void OnCollisionEnter(Collision collision) 
	{
		// count starts at 0, so the first hit spawns a piece. After a reset, count becomes 1, so
		// each later cycle spawns pieces at hits 5, 10, 15, 20, 25 and 30, plus the extra piece at
		// 30.
		if(count % 5 == 0)
		{
			SpawnScrambledEgg();
		}
		
		if(count >= 30)
		{
			collider.radius = collider.radius - 0.5f;
			collider.height = collider.height - 1.0f;
			SpawnScrambledEgg();
			smokePoofs.makePoof();
			CookEggAnimation();
			count = 0;
		}
	
		count++;
	}
}
