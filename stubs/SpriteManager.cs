// Replacement for the SpriteManager 2 plug-in: packed sprites with frame animations (a name,
// frames, a frame rate, loop cycles and an end action), advanced by the frames, and the quad mesh
// they are drawn on. Only what the game's scripts call, and the fields a scene sets.
using System;
using UnityEngine;

/// <summary>Each sprite, and each copy of one, has its own animations.</summary>
[Serializable]
public class UVAnimation
{
	/// <summary>What a sprite does when the animation has played its last frame.</summary>
	public enum ANIM_END_ACTION { Do_Nothing, Revert_To_Static, Play_Default_Anim, Hide, Destroy }

	public string name = "";
	/// <summary>The animation's place in the sprite's animations.</summary>
	public int index;
	/// <summary>Frames a second; 0 shows the chosen frame and does not advance.</summary>
	public float framerate = 15f;
	/// <summary>How many more times it plays after the first; -1 without end.</summary>
	public int loopCycles;
	public ANIM_END_ACTION onAnimEnd = ANIM_END_ACTION.Do_Nothing;
	public int frameCount = 1;
	[NonSerialized] internal int position;

	public int GetFrameCount() { return frameCount; }

	public int GetCurPosition() { return position; }
}

public class SpriteRoot : MonoBehaviour
{
	public float width = 1f;
	public float height = 1f;

	/// <summary>Hides or shows the sprite: its renderer is turned off or on.</summary>
	public void Hide(bool tf)
	{
		if (renderer != null) renderer.enabled = !tf;
	}

	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
		BuildQuad();
	}

	/// <summary>The quad the sprite is drawn on: corners top-left, bottom-left, bottom-right, top-right.</summary>
	private void BuildQuad()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter == null) filter = gameObject.AddComponent<MeshFilter>();
		if (renderer == null) gameObject.AddComponent<MeshRenderer>();
		Mesh quad = new Mesh();
		float w = width / 2, h = height / 2;
		quad.vertices = new Vector3[] { new Vector3(-w, h, 0), new Vector3(-w, -h, 0), new Vector3(w, -h, 0), new Vector3(w, h, 0) };
		quad.uv = new Vector2[] { new Vector2(0, 1), new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1) };
		quad.triangles = new int[] { 0, 3, 1, 3, 2, 1 };
		filter.mesh = quad;
	}

	protected virtual void Awake() { BuildQuad(); }
}

public class SpriteBase : SpriteRoot
{
	public delegate void AnimCompleteDelegate(SpriteBase sprite);

	[NonSerialized] protected UVAnimation curAnim;
	[NonSerialized] protected bool animating;
	[NonSerialized] private float sinceLastFrame;
	[NonSerialized] private int cyclesPlayed;
	[NonSerialized] private AnimCompleteDelegate animCompleteDelegate;

	/// <summary>A new delegate replaces the one before.</summary>
	public void SetAnimCompleteDelegate(AnimCompleteDelegate del) { animCompleteDelegate = del; }

	public bool IsAnimating() { return animating; }

	public void StopAnim() { animating = false; }

	public void PauseAnim() { animating = false; }

	/// <summary>Stops and shows the sprite's still picture.</summary>
	public void RevertToStatic()
	{
		animating = false;
		if (curAnim != null) curAnim.position = 0;
	}

	protected void Begin(UVAnimation anim, int frame)
	{
		curAnim = anim;
		anim.position = Math.Max(0, Math.Min(frame, anim.frameCount - 1));
		sinceLastFrame = 0;
		cyclesPlayed = 0;
		animating = anim.framerate > 0;
	}

	protected virtual void Update()
	{
		if (!animating || curAnim == null) return;
		sinceLastFrame += Time.deltaTime;
		float frameTime = 1f / curAnim.framerate;
		while (animating && sinceLastFrame >= frameTime)
		{
			sinceLastFrame -= frameTime;
			if (curAnim.position + 1 < curAnim.frameCount) { curAnim.position++; continue; }
			if (curAnim.loopCycles < 0 || cyclesPlayed < curAnim.loopCycles)
			{
				cyclesPlayed++;
				curAnim.position = 0;
				continue;
			}
			UVAnimation finished = curAnim;
			animating = false;
			if (animCompleteDelegate != null) animCompleteDelegate(this);
			// The delegate may have started another animation: the end action is then not applied.
			if (curAnim == finished && !animating) End(finished);
		}
	}

	protected virtual void End(UVAnimation anim)
	{
		switch (anim.onAnimEnd)
		{
			case UVAnimation.ANIM_END_ACTION.Revert_To_Static: RevertToStatic(); break;
			case UVAnimation.ANIM_END_ACTION.Hide: Hide(true); break;
			case UVAnimation.ANIM_END_ACTION.Destroy: Destroy(gameObject); break;
		}
	}
}

public class AutoSpriteBase : SpriteBase
{
	public UVAnimation[] animations = new UVAnimation[0];
	public int defaultAnim;
	public bool playAnimOnStart;

	protected override void Awake()
	{
		base.Awake();
		for (int i = 0; i < animations.Length; i++) animations[i].index = i;
	}

	protected virtual void Start()
	{
		if (playAnimOnStart && defaultAnim < animations.Length) PlayAnim(defaultAnim);
	}

	public UVAnimation GetCurAnim() { return curAnim; }

	public UVAnimation GetAnim(string name) { return Array.Find(animations, a => a.name == name); }

	public void PlayAnim(int index) { PlayAnim(index, 0); }

	public void PlayAnim(int index, int frame) { Begin(animations[index], frame); }

	public void PlayAnim(string name)
	{
		UVAnimation anim = GetAnim(name);
		if (anim != null) Begin(anim, 0);
	}

	/// <summary>Plays the animation unless it is already the one playing.</summary>
	public void DoAnim(int index)
	{
		if (curAnim != animations[index] || !animating) PlayAnim(index);
	}

	public void SetCurFrame(int index)
	{
		if (curAnim != null) curAnim.position = Math.Max(0, Math.Min(index, curAnim.frameCount - 1));
	}

	protected override void End(UVAnimation anim)
	{
		if (anim.onAnimEnd == UVAnimation.ANIM_END_ACTION.Play_Default_Anim && defaultAnim < animations.Length) PlayAnim(defaultAnim);
		else base.End(anim);
	}
}

public class PackedSprite : AutoSpriteBase
{
}
