/*
 * Tracks whisking on the egg sprite. Each ChangeEggsImage call shows the next frame, and reaching
 * the last frame plays the completion effect and marks the eggs done.
 */
using UnityEngine;

public class EggsBehaviour : MonoBehaviour {
	
	private PackedSprite eggSprites;
	private int currentFrame;
	public bool EggsAreDone { get; set; }
	private CompletedEffectBehaviour completedEffect;
	
	// Use this for initialization
	void Start () {
		eggSprites = gameObject.GetComponent<PackedSprite>();
		EggsAreDone = false;
		completedEffect = this.GetComponentInChildren<CompletedEffectBehaviour>();
		currentFrame = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void ChangeEggsImage()
	{
		// Frames run from 0 to 3. Once currentFrame is 3, later calls do nothing, so the effect
		// and the done flag fire only once.
		if(currentFrame + 1 != 4)
		{
			currentFrame++;
			eggSprites.PlayAnim(0,currentFrame);
			
			if(currentFrame == 3)
			{
				Debug.Log("Whisking Complete!!!!!!");
				completedEffect.PlayOnceEffect();
				EggsAreDone = true;
			}
		}
	}
	
	public bool assertIfWhiskIsNull()
	{
		// Whisking counts as over once no object named Whisk exists in the scene.
		GameObject whisk = GameObject.Find("Whisk");
		if(whisk == null)
		{
			return true;
		}
		
		return false;
	}
}
