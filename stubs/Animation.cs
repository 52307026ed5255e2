// Stand-in for the Unity engine: the Animation component with clips that have a length, events (a
// method called by name when the clip passes that time) and position curves, AnimationState and
// WrapMode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public sealed class AnimationEvent
	{
		public float time;
		public string functionName;
		public string stringParameter;
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	/// <summary>Straight lines between the keys, held before the first and after the last.</summary>
	public sealed class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}

		/// <summary>
		/// Values between keys lie on a straight line here. Keyframe has no tangents, whereas
		/// Unity's AnimationCurve uses the keys' tangents, so curved motion in Unity comes out as
		/// straight segments in this stub.
		/// </summary>
		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					float span = keys[i].time - keys[i - 1].time;
					float t = span <= 0 ? 1 : (time - keys[i - 1].time) / span;
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * t;
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	public sealed class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
		internal readonly List<KeyValuePair<string, AnimationCurve>> curves = new List<KeyValuePair<string, AnimationCurve>>();

		public void AddEvent(AnimationEvent evt) { events.Add(evt); }

		/// <summary>Animates a transform's "localPosition.x" (or y, z) on the object at the path under the animated one ("" for itself).</summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			// Only Transform localPosition curves are accepted, and any other type or property
			// throws. Unity's SetCurve takes other components and properties too.
			if (type != typeof(Transform) || !propertyName.StartsWith("localPosition.")) throw new ArgumentException("only Transform localPosition curves: " + propertyName);
			curves.Add(new KeyValuePair<string, AnimationCurve>(relativePath + "|" + propertyName.Substring(propertyName.Length - 1), curve));
		}

		/// <summary>Writes the pose at that time.</summary>
		internal void SampleAt(Transform root, float time)
		{
			foreach (KeyValuePair<string, AnimationCurve> c in curves)
			{
				string[] key = c.Key.Split('|');
				Transform target = key[0].Length == 0 ? root : root.Find(key[0]);
				if (target == null) continue;
				Vector3 p = target.localPosition;
				p["xyz".IndexOf(key[1])] = c.Value.Evaluate(time);
				target.localPosition = p;
			}
		}
	}

	public sealed class AnimationState
	{
		internal readonly Animation owner;
		internal readonly AnimationClip clip;
		internal bool playing;
		internal bool fresh;
		private readonly string m_Name;

		public float time;
		public float speed = 1f;
		public WrapMode wrapMode;

		internal AnimationState(Animation owner, AnimationClip clip, string name)
		{
			this.owner = owner;
			this.clip = clip;
			m_Name = name;
			wrapMode = clip.wrapMode;
		}

		public string name { get { return m_Name; } }
		public float length { get { return clip.length; } }

		public float normalizedTime
		{
			get { return clip.length > 0 ? time / clip.length : 0f; }
			set { time = value * clip.length; }
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		/// <summary>The default clip that Play() and playAutomatically start.</summary>
		public AnimationClip clip;
		public bool playAutomatically = true;
		private WrapMode m_WrapMode;
		private List<AnimationClip> clips = new List<AnimationClip>();
		private List<string> clipNames = new List<string>();
		[NonSerialized] private List<AnimationState> states;

		public void AddClip(AnimationClip clip, string newName)
		{
			clips.Add(clip);
			clipNames.Add(newName);
			states = null;
			if (this.clip == null) this.clip = clip;
		}

		private List<AnimationState> States
		{
			get
			{
				if (states == null)
				{
					states = new List<AnimationState>();
					for (int i = 0; i < clips.Count; i++)
					{
						AnimationState s = new AnimationState(this, clips[i], clipNames[i]);
						if (m_WrapMode != WrapMode.Default) s.wrapMode = m_WrapMode;
						states.Add(s);
					}
				}
				return states;
			}
		}

		public AnimationState this[string name]
		{
			get { return States.Find(s => s.name == name); }
		}

		public WrapMode wrapMode
		{
			get { return m_WrapMode; }
			set
			{
				m_WrapMode = value;
				foreach (AnimationState s in States) s.wrapMode = value;
			}
		}

		public bool isPlaying { get { return States.Exists(s => s.playing); } }

		public bool Play() { return clip != null && Play(clip.name); }

		/// <summary>Stops the other clips; a clip that is already playing goes on from where it is.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState s in States)
			{
				if (s != state && s.playing) { s.playing = false; s.time = 0; }
			}
			if (!state.playing)
			{
				state.playing = true;
				state.fresh = true;
			}
			return true;
		}

		/// <summary>Stops every clip and rewinds it.</summary>
		public void Stop()
		{
			foreach (AnimationState s in States) { s.playing = false; s.time = 0; }
		}

		/// <summary>Writes the pose of the playing clips at their times.</summary>
		public void Sample()
		{
			foreach (AnimationState s in States)
			{
				if (s.playing) s.clip.SampleAt(transform, s.time);
			}
		}

		public IEnumerator GetEnumerator() { return new List<AnimationState>(States).GetEnumerator(); }

		internal override void EngineAwake()
		{
			if (playAutomatically && enabled && clip != null) Play();
		}

		internal override void EngineUpdate()
		{
			if (!enabled) return;
			foreach (AnimationState s in States.ToArray())
			{
				if (!s.playing) continue;
				float before = s.fresh ? -1f : s.time;
				s.fresh = false;
				s.time += Time.deltaTime * s.speed;
				float length = s.clip.length;
				s.clip.SampleAt(transform, Math.Min(s.time, length));
				if (s.time < length || s.speed <= 0)
				{
					FireEvents(s, before, s.time);
					continue;
				}
				switch (s.wrapMode)
				{
					case WrapMode.Loop:
					// PingPong wraps back to the start as Loop does. In Unity it plays the clip
					// backwards after reaching the end.
					case WrapMode.PingPong:
						FireEvents(s, before, length);
						s.time = length > 0 ? s.time % length : 0;
						FireEvents(s, -1f, s.time);
						break;
					case WrapMode.ClampForever:
						FireEvents(s, before, length);
						s.time = length;
						break;
					default:
						FireEvents(s, before, length);
						s.playing = false;
						s.time = 0;
						break;
				}
			}
		}

		/// <summary>Sends each event whose time lies after from and at or before to.</summary>
		private void FireEvents(AnimationState s, float from, float to)
		{
			foreach (AnimationEvent e in s.clip.events.ToArray())
			{
				if (e.time > from && e.time <= to && !destroyed) SendEvent(e);
			}
		}

		private void SendEvent(AnimationEvent e)
		{
			bool received = false;
			foreach (Component c in gameObject.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null) continue;
				MethodInfo[] methods = Host.Methods(mb.GetType(), e.functionName);
				if (methods.Length == 0) continue;
				received = true;
				MethodInfo m = methods[0];
				// A receiver with one parameter is always given the string parameter, because this
				// stub's AnimationEvent carries no other value. Unity also passes the float, int
				// or object parameter, chosen by the receiver's parameter type.
				Host.Invoke(mb, m, m.GetParameters().Length == 1 ? new object[] { e.stringParameter } : null);
			}
			if (!received) Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + name + "' has no receiver!");
		}
	}
}
