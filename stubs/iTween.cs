// Replacement for the iTween plug-in: move, scale, rotate and value tweens over time with easing,
// run by a component on the tweened object; onupdate and oncomplete are sent to their targets.
// Hash keys are matched without regard to case. Only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutQuad, easeInCubic, easeOutCubic, easeInSine, easeOutQuint, easeOutExpo, easeInBack, easeOutBack }

	private enum Kind { Move, Scale, Rotate, Value }

	[NonSerialized] private Kind kind;
	[NonSerialized] private Dictionary<string, object> args;
	[NonSerialized] private float delay;
	[NonSerialized] private float duration;
	[NonSerialized] private float elapsed;
	[NonSerialized] private bool running;
	[NonSerialized] private bool stopped;
	[NonSerialized] private bool isLocal;
	[NonSerialized] private Vector3 from;
	[NonSerialized] private Vector3 to;
	[NonSerialized] private Quaternion startRotation;
	[NonSerialized] private Func<float, float> ease;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		// An odd number of arguments silently drops the last one here, while iTween's own Hash
		// logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, "to"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, "from"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.Move, args, "by"); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args, "to"); }
	public static void ScaleFrom(GameObject target, Vector3 scale, float time) { Launch(target, Kind.Scale, Hash("scale", scale, "time", time), "from"); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, Kind.Rotate, Hash("rotation", rotation, "time", time), "to"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args, "by"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args, "to"); }

	/// <summary>Stops every tween in the scene; no oncomplete is sent.</summary>
	public static void Stop()
	{
		foreach (iTween tween in (iTween[])FindObjectsOfType(typeof(iTween))) tween.Halt();
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) tween.Halt();
	}

	private void Halt()
	{
		stopped = true;
		Destroy(this);
	}

	private static void Launch(GameObject target, Kind kind, Hashtable table, string mode)
	{
		Dictionary<string, object> args = new Dictionary<string, object>();
		// Only the keys read below are used, so others that iTween honours, such as looptype or
		// speed, have no effect in this stub.
		foreach (DictionaryEntry entry in table) args[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		args["mode"] = mode;

		// A new tween of the same kind replaces the one already running on the object.
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.kind == kind && !old.stopped) old.Halt();
		}

		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number(args, "delay", 0f);
		tween.duration = Number(args, "time", 1f);
		tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
		tween.ease = Ease(args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo);
		if (mode == "from") tween.Begin();
	}

	private static float Number(Dictionary<string, object> args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	private Vector3 Arg(string key)
	{
		object value = args.ContainsKey(key) ? args[key] : null;
		if (value is Transform) return ((Transform)value).position;
		return value is Vector3 ? (Vector3)value : Vector3.zero;
	}

	private Vector3 Current
	{
		get
		{
			if (kind == Kind.Scale) return transform.localScale;
			return isLocal ? transform.localPosition : transform.position;
		}
		set
		{
			if (kind == Kind.Scale) transform.localScale = value;
			else if (isLocal) transform.localPosition = value;
			else transform.position = value;
		}
	}

	/// <summary>Takes the start values when the delay is over ("from" tweens jump to their start at once).</summary>
	private void Begin()
	{
		running = true;
		string mode = (string)args["mode"];
		switch (kind)
		{
			case Kind.Move:
			case Kind.Scale:
				string key = kind == Kind.Move ? "position" : "scale";
				if (mode == "to") { from = Current; to = Arg(key); }
				else if (mode == "from") { to = Current; from = Arg(key); Current = from; }
				else { from = Current; to = from + (isLocal ? Arg("amount") : transform.rotation * Arg("amount")); }
				break;
			case Kind.Rotate:
				startRotation = transform.localRotation;
				to = mode == "by" ? Arg("amount") * 360f : Arg("rotation");
				break;
			case Kind.Value:
				from = new Vector3(Number(args, "from", 0f), 0, 0);
				// Only numeric from and to values are read for value tweens, whereas iTween's
				// ValueTo also tweens Vector3, Color and Rect values.
				to = new Vector3(Number(args, "to", 0f), 0, 0);
				break;
		}
	}

	void Update()
	{
		if (stopped) return;
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 1e-4f) return;
			Begin();
		}
		else
		{
			elapsed += Time.deltaTime;
		}
		float t = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
		Apply(ease(t));
		if (t >= 1f)
		{
			stopped = true;
			Destroy(this);
			Notify("oncomplete", "oncompletetarget", args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null);
		}
	}

	private void Apply(float p)
	{
		switch (kind)
		{
			case Kind.Move:
			case Kind.Scale:
				Current = from + (to - from) * p;
				break;
			case Kind.Rotate:
				if ((string)args["mode"] == "by") transform.localRotation = startRotation * Quaternion.Euler(to * p);
				else transform.localRotation = Nlerp(startRotation, Quaternion.Euler(to), p);
				break;
			case Kind.Value:
				// Only value tweens send onupdate here, while iTween sends it on every update of
				// move, scale and rotate tweens as well.
				Notify("onupdate", "onupdatetarget", from.x + (to.x - from.x) * p);
				break;
		}
	}

	private void Notify(string methodKey, string targetKey, object value)
	{
		if (!args.ContainsKey(methodKey) || args[methodKey] == null) return;
		GameObject target = args.ContainsKey(targetKey) && args[targetKey] is GameObject ? (GameObject)args[targetKey] : gameObject;
		if (target != null) target.SendMessage(args[methodKey].ToString(), value, SendMessageOptions.DontRequireReceiver);
	}

	private static Quaternion Nlerp(Quaternion a, Quaternion b, float t)
	{
		float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		float sign = dot < 0 ? -1f : 1f;
		Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
		float m = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
	}

	private static Func<float, float> Ease(EaseType type)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case EaseType.easeInOutQuad: return t => t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
			case EaseType.easeInCubic: return t => t * t * t;
			case EaseType.easeOutCubic: return t => (t - 1) * (t - 1) * (t - 1) + 1;
			case EaseType.easeInSine: return t => 1 - Mathf.Cos(t * Mathf.PI / 2);
			case EaseType.easeOutQuint: return t => Mathf.Pow(t - 1, 5) + 1;
			case EaseType.easeOutExpo: return t => t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			case EaseType.easeInBack: return t => t * t * ((s + 1) * t - s);
			case EaseType.easeOutBack: return t => (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s) + 1;
			default: return t => t;
		}
	}
}
