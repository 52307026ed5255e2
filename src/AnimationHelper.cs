/*
 * Static helpers that pose or restart a legacy Animation by writing the time, normalized time or
 * speed of each of its AnimationStates. The pose methods start playback if needed, set the states,
 * call Sample to apply that pose at once, then Stop, which leaves the object frozen at that point.
 * The AndPlay variants skip the Stop and keep playing at speed 1.
 */
using UnityEngine;

public class AnimationHelper {
	public static void SetPlaySpeed(Animation animation, float speed) {
		foreach(AnimationState state in animation){
			state.speed = speed;
		}
	}
	
	public static void SetPlaySpeed(Animation animation, float speed, string animationName) {
		SetPlaySpeed(animation,speed,animationName,false);
	}
	
	public static void SetToTime(Animation animation, float time) {
		if (!animation.isPlaying) {
			animation.Play();
		}
		foreach(AnimationState state in animation) {
			state.time = time;
		}
		animation.Sample();
		animation.Stop();
	}
	
	/// <summary>
	/// With notAnimationName false, only the state called animationName gets the new speed. With
	/// true, every other state gets it, for example speed 0 on all but one clip to freeze the rest.
	/// </summary>
	public static void SetPlaySpeed(Animation animation, float speed, string animationName, bool notAnimationName) {
		foreach(AnimationState state in animation){
			if (state.name==animationName) {
				if (!notAnimationName) {
					state.speed = speed;
				}
			} else {
				if (notAnimationName) {
					state.speed = speed;
				}
			}
		}
	}
	
	public static void SetToEnd(Animation animation) {
		SetToPercentage(animation,1);
	}

	public static void SetToPercentage(Animation animation, float percentage) {
		if (!animation.isPlaying) {
			animation.Play();
		}
		foreach(AnimationState state in animation) {
			state.normalizedTime = percentage;
		}
		animation.Sample();
		animation.Stop();
	}
	
	public static void SetToPercentageAndPlay(Animation animation, float percentage) {
		animation.Play();
		foreach(AnimationState state in animation) {
			state.normalizedTime = percentage;
		}
		SetPlaySpeed(animation,1);
		animation.Sample();
	}
	
	public static void SetToTimeAndPlay(Animation animation, float time) {
		animation.Play();
		foreach(AnimationState state in animation) {
			state.time = time;
		}
		SetPlaySpeed(animation,1);
		animation.Sample();
	}
}
