/*
 * Plays the milk pouring animation on request and, when that animation completes, slides the
 * shelves in through MilkShakeBehavior.
 */
using UnityEngine;

public class MilkStreamBehavior : MonoBehaviour {
	public PackedSprite streamAnim;
	MilkShakeBehavior milkShakeBehavior;
	
	void Start () {
		// Replaces any value assigned in the inspector.
		streamAnim = gameObject.GetComponentInChildren<PackedSprite>();
		milkShakeBehavior = (MilkShakeBehavior) FindObjectOfType(typeof(MilkShakeBehavior));
		streamAnim.SetAnimCompleteDelegate(ShowShelf);
	}

	void Update () {
	
	}
	
	public void PlayMilkStreamAnim(){
		streamAnim.renderer.enabled = true;
		streamAnim.PlayAnim(0);	
	}
	
	
	void ShowShelf(SpriteRoot spriteRoot){
		milkShakeBehavior.ShowShelf();
	}
	
}
