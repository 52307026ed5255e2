// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour. Deferred destroy,
// destroyed-equals-null, Instantiate with cloning and the Find calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int nextId = 1;
		internal readonly int id = nextId++;
		internal bool destroyed;
		private string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object other)
		{
			if (other is Object) return this == (Object)other;
			return other == null && this == null;
		}

		public override int GetHashCode() { return id; }

		/// <summary>
		/// Unity writes the full type name here, as in "Cube (UnityEngine.GameObject)"; this stub
		/// writes only the short name, as in "Cube (GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Deferred to the end of the frame.</summary>
		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if ((object)obj != null) Host.QueueDestroy(obj, t);
		}

		/// <summary>Keeps the object's root across LoadLevel.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = Host.GameObjectOf(target);
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Host.FindAll(type)) return o;
			return null;
		}

		/// <summary>The array's element type is the requested type, so it can be cast to T[].</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Host.FindAll(type);
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad;
		internal bool isAsset;
		private Transform m_Transform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Host.Register(this);
			m_Transform = (Transform)AddComponent(typeof(Transform));
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Components that the type requires are added first when missing.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type needed in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
				{
					if (needed != null && GetComponent(needed) == null) AddComponent(needed);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			Host.Added(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		/// <summary>
		/// Internal in this stub, whereas Unity's GameObject.GetComponents&lt;T&gt; is public.
		/// </summary>
		internal T[] GetComponents<T>()
		{
			List<T> result = new List<T>();
			foreach (Component c in components)
			{
				if (c is T) result.Add((T)(object)c);
			}
			return result.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		/// <summary>This object first, then its children depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			// No active or inactive state is checked, so every descendant is searched, whereas
			// Unity's overload without arguments skips components on inactive objects.
			List<T> result = new List<T>();
			Collect(transform, result);
			return result.ToArray();
		}

		private static void Collect<T>(Transform t, List<T> result)
		{
			foreach (Component c in t.gameObject.components)
			{
				if (c is T) result.Add((T)(object)c);
			}
			foreach (Transform child in t.children) Collect(child, result);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method on every MonoBehaviour of this object, enabled or not.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = Host.SendToObject(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
			}
		}

		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Transform t in transform.SelfAndDescendants()) received |= Host.SendToObject(t.gameObject, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver! (" + name + ")");
			}
		}

		/// <summary>
		/// The first object so named. A name with slashes is a path of names down the hierarchy; with a
		/// leading slash the path starts at a root object.
		/// </summary>
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			// No active state is checked while scanning, whereas Unity's GameObject.Find returns
			// only active objects.
			foreach (GameObject go in Host.SceneObjects())
			{
				if (go.name != parts[0] || (fromRoot && go.transform.parent != null)) continue;
				if (parts.Length == 1) return go;
				Transform found = go.transform.Find(parts[1]);
				if (found != null) return found.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		private GameObject m_GameObject;

		internal void Attach(GameObject go) { m_GameObject = go; }

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public Animation animation { get { return m_GameObject.animation; } }
		public AudioSource audio { get { return m_GameObject.audio; } }
		public Camera camera { get { return m_GameObject.camera; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
		public ParticleEmitter particleEmitter { get { return m_GameObject.particleEmitter; } }

		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, value, options); }

		/// <summary>Engine components' own start-up, instead of a script's Awake.</summary>
		internal virtual void EngineAwake() { }

		/// <summary>Engine components' own work each frame, after the coroutines and before LateUpdate.</summary>
		internal virtual void EngineUpdate() { }
	}

	public class Behaviour : Component
	{
		private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Host.EnabledChanged(this);
			}
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
