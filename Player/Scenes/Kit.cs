// Helpers for the scene set-ups: objects, components with their field values, animation clips.
using System;
using UnityEngine;

namespace Player
{
	public static class Kit
	{
		public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		public static T Add<T>(GameObject go, Action<T> init = null) where T : Component
		{
			T c = go.GetComponent<T>();
			if (c == null || c is MonoBehaviour) c = go.AddComponent<T>();
			if (init != null) init(c);
			return c;
		}

		/// <summary>Adds a clip to the object's Animation; each event is "seconds:methodName".</summary>
		public static AnimationClip Clip(GameObject go, string name, float length, params string[] events)
		{
			AnimationClip clip = new AnimationClip { name = name, length = length };
			foreach (string e in events)
			{
				string[] parts = e.Split(':');
				clip.AddEvent(new AnimationEvent { time = float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture), functionName = parts[1] });
			}
			Add<Animation>(go).AddClip(clip, name);
			return clip;
		}
	}
}
