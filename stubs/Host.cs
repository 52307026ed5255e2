// Stand-in for the Unity engine: the host's side of it. Holds the scene's objects, runs the
// frames (Start, Update, physics, invokes and coroutines, animations, LateUpdate, destroys, level
// loads), calls the scripts' messages by name and reports what happens through Output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>What a player would notice: (kind, text), e.g. ("scene", "main"), ("log", "...").</summary>
		public static Action<string, string> Output = delegate { };

		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string persistentDataPath = ".";
		public static string resourcesFolder = "Resources";
		/// <summary>Resource paths (folders end in "/") that this build does not ship, such as the version files of the other builds.</summary>
		public static readonly List<string> leftOutResources = new List<string>();
		public static bool isEditor;
		public static string deviceModel = "Desktop";
		public static string deviceName = "player";
		public static iPhoneGeneration iPhoneGeneration = iPhoneGeneration.Unknown;
		public static int screenWidth = 1024;
		public static int screenHeight = 768;

		/// <summary>The device's pointer (a finger, or the mouse) in screen pixels, and whether it is down.</summary>
		public static void SetPointer(Vector3 screenPosition, bool pressed)
		{
			Input.pointer = screenPosition;
			Input.pressed = pressed;
		}

		public static bool PointerPressed { get { return Input.pressed; } }
		public static Vector3 PointerPosition { get { return Input.pointer; } }

		public static void SetEscapeKey(bool down) { Input.escape = down; }

		/// <summary>Types into the open touch-screen keyboard; false when none is open.</summary>
		public static bool Type(string text)
		{
			if (TouchScreenKeyboard.open == null) return false;
			TouchScreenKeyboard.open.text = text;
			return true;
		}

		/// <summary>The "done" key: the keyboard closes.</summary>
		public static void CloseKeyboard() { TouchScreenKeyboard.open = null; }

		/// <summary>The game's server (host:port as the game names it) is reached at this address on this machine.</summary>
		public static void MapServer(string gameAddress, string localAddress) { WWW.addresses[gameAddress] = localAddress; }

		/// <summary>A sound for the scene set-ups.</summary>
		public static AudioClip Sound(string name, float length) { return new AudioClip { name = name, m_Length = length }; }

		/// <summary>The set-up that builds each scene, by scene name.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

		public const float FrameTime = 1f / 30f;
		internal static float time;
		internal static int frameCount;
		internal static string loadedLevelName = "";
		internal static bool quitRequested;

		public static bool HasQuit { get { return quitRequested; } }

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Component> components = new List<Component>();
		private static readonly List<Component> pendingAwake = new List<Component>();
		private static int buildDepth;

		private class Load { public string name; public bool additive; }
		private static readonly List<Load> pendingLoads = new List<Load>();
		internal static bool isLoadingLevel { get { return pendingLoads.Count > 0; } }

		private class Destruction { public Object target; public float due; }
		private static readonly List<Destruction> pendingDestroys = new List<Destruction>();

		internal static void Print(string kind, string text) { Output(kind, text); }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Added(Component c)
		{
			Cloner.FillSerializedDefaults(c);
			components.Add(c);
			if (buildDepth > 0 || c.gameObject.isAsset) pendingAwake.Add(c);
			else Awake(c);
		}

		/// <summary>Builds objects the way a scene file is loaded: Awake runs once all of them exist.</summary>
		internal static void Build(Action setup)
		{
			buildDepth++;
			try { setup(); }
			finally { buildDepth--; }
			if (buildDepth == 0) AwakePending();
		}

		/// <summary>Builds a prefab: an object that Resources.Load returns and that no scene call finds.</summary>
		public static GameObject BuildAsset(string path, Func<GameObject> build)
		{
			buildDepth++;
			GameObject go;
			try
			{
				go = build();
				Resources.Register(path, go);
			}
			finally { buildDepth--; }
			if (buildDepth == 0) AwakePending();
			return go;
		}

		private static void AwakePending()
		{
			List<Component> list = new List<Component>(pendingAwake);
			pendingAwake.Clear();
			foreach (Component c in list)
			{
				if (!c.destroyed && !c.gameObject.isAsset) Awake(c);
			}
		}

		private static void Awake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) { Guard(c.EngineAwake); return; }
			mb.awoken = true;
			Call(mb, "Awake");
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb != null && mb.awoken && !mb.destroyed) Call(mb, b.enabled ? "OnEnable" : "OnDisable");
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.destroyed && !go.isAsset) yield return go;
			}
		}

		internal static List<Object> FindAll(Type type)
		{
			List<Object> found = new List<Object>();
			if (type.IsAssignableFrom(typeof(GameObject)))
			{
				foreach (GameObject go in SceneObjects()) found.Add(go);
				return found;
			}
			foreach (Component c in components)
			{
				if (!c.destroyed && !c.gameObject.isAsset && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found;
		}

		internal static GameObject GameObjectOf(Object o)
		{
			Component c = o as Component;
			return c != null ? c.gameObject : o as GameObject;
		}

		// ---------------------------------------------------------------- frames

		/// <summary>Loads the first scene, as the game's start does.</summary>
		public static void Start(string sceneName)
		{
			RequestLoad(sceneName, false);
			FinishLoads();
		}

		public static void Frame()
		{
			frameCount++;
			// Each frame moves time on by exactly one thirtieth of a second times the time scale,
			// unlike Unity, whose frames advance by the real time that has passed.
			time += FrameTime * Time.timeScale;
			Input.BeginFrame();

			StartPending();
			foreach (MonoBehaviour mb in Running()) Call(mb, "Update");
			// FixedUpdate runs exactly once per frame, after Update, and is followed by one
			// physics step, unlike Unity, which runs FixedUpdate and physics zero or more times
			// per frame on a fixed timestep and before Update.
			foreach (MonoBehaviour mb in Running()) Call(mb, "FixedUpdate");
			Guard(Physics.Step);
			RunInvokes();
			RunCoroutines();
			foreach (Component c in components.ToArray())
			{
				if (!c.destroyed && !c.gameObject.isAsset) Guard(c.EngineUpdate);
			}
			foreach (MonoBehaviour mb in Running()) Call(mb, "LateUpdate");
			RunDestroys();
			FinishLoads();
		}

		private static void StartPending()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || !mb.awoken || mb.started || !mb.enabled || mb.destroyed) continue;
					mb.started = true;
					any = true;
					Call(mb, "Start");
				}
			}
		}

		private static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in components)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.started && mb.enabled && !mb.destroyed) list.Add(mb);
			}
			return list;
		}

		// ---------------------------------------------------------------- messages

		private static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		/// <summary>The instance methods of that name with no or one parameter, any visibility, most derived first.</summary>
		internal static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + "::" + name;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
				}
				if (list.Count > 0) break;
			}
			found = list.ToArray();
			methodCache[key] = found;
			return found;
		}

		/// <summary>A message from the device (the app paused, resumed or quitting) to every behaviour of the scene.</summary>
		public static void Broadcast(string message, object value)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && !mb.destroyed && !mb.gameObject.isAsset) Send(mb, message, value);
			}
		}

		/// <summary>Calls a lifecycle message; an exception is logged and the frame goes on.</summary>
		internal static void Call(MonoBehaviour mb, string name)
		{
			foreach (MethodInfo m in Methods(mb.GetType(), name))
			{
				if (m.GetParameters().Length != 0) continue;
				Invoke(mb, m, null);
				return;
			}
		}

		/// <summary>Calls the method on every MonoBehaviour of the object; true when one has it.</summary>
		internal static bool SendToObject(GameObject go, string name, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed) received |= Send(mb, name, value);
			}
			return received;
		}

		/// <summary>Calls the method on one behaviour; with one parameter the value is passed, otherwise dropped.</summary>
		internal static bool Send(MonoBehaviour mb, string name, object value)
		{
			MethodInfo[] methods = Methods(mb.GetType(), name);
			if (methods.Length == 0) return false;
			MethodInfo chosen = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { chosen = m; break; }
			}
			if (chosen == null)
			{
				foreach (MethodInfo m in methods)
				{
					if (m.GetParameters().Length == 0) { chosen = m; break; }
				}
			}
			if (chosen == null) chosen = methods[0];
			object[] args = chosen.GetParameters().Length == 0 ? null : new object[] { Convert(value, chosen.GetParameters()[0].ParameterType) };
			Invoke(mb, chosen, args);
			return true;
		}

		private static object Convert(object value, Type type)
		{
			if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value)) return value;
			try { return System.Convert.ChangeType(value, type); }
			catch (Exception) { return value; }
		}

		internal static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(mb, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}

		internal static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { LogException(e); }
		}

		internal static void LogException(Exception e)
		{
			string where = "";
			if (e.StackTrace != null)
			{
				foreach (string line in e.StackTrace.Split('\n'))
				{
					string l = line.Trim();
					if (l.StartsWith("at ") && !l.StartsWith("at System.") && !l.StartsWith("at UnityEngine.Host")) { where = " (" + l + ")"; break; }
				}
			}
			Print("error", e.GetType().Name + ": " + e.Message + where);
		}

		// ---------------------------------------------------------------- invokes and coroutines

		private class Invocation { public MonoBehaviour owner; public string method; public float due; public float repeat; }
		private static readonly List<Invocation> invocations = new List<Invocation>();

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invocations.Add(new Invocation { owner = owner, method = method, due = time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invocations.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}

		private static void RunInvokes()
		{
			while (true)
			{
				Invocation next = null;
				foreach (Invocation i in invocations)
				{
					if (i.due <= time + 1e-4f && (next == null || i.due < next.due)) next = i;
				}
				if (next == null) return;
				if (next.owner.destroyed) { invocations.Remove(next); continue; }
				if (next.repeat > 0) next.due += next.repeat;
				else invocations.Remove(next);
				if (!Send(next.owner, next.method, null)) Print("error", "Trying to Invoke method: " + next.owner.GetType().Name + "." + next.method + " couldn't be called.");
			}
		}

		private class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object waitingFor;
			public float resumeAt;
			public int startedFrame;
			public Coroutine handle = new Coroutine();
		}

		private static readonly List<Routine> routines = new List<Routine>();

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine { owner = owner, startedFrame = frameCount };
			r.stack.Push(routine);
			routines.Add(r);
			Step(r);
			return r.handle;
		}

		private static void RunCoroutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.handle.done) continue;
				if (r.owner.destroyed) { r.handle.done = true; continue; }
				if (r.startedFrame == frameCount && r.waitingFor == null) continue;
				if (!Ready(r)) continue;
				Step(r);
			}
			routines.RemoveAll(r => r.handle.done);
		}

		private static bool Ready(Routine r)
		{
			object w = r.waitingFor;
			if (w is WaitForSeconds) return time >= r.resumeAt - 1e-4f;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is IPending) return ((IPending)w).isDone;
			return true;
		}

		private static void Step(Routine r)
		{
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); r.handle.done = true; return; }
				if (!more) { r.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { r.stack.Push((IEnumerator)y); continue; }
				r.waitingFor = y;
				r.startedFrame = frameCount;
				if (y is WaitForSeconds) r.resumeAt = time + ((WaitForSeconds)y).seconds;
				return;
			}
			r.handle.done = true;
		}

		// ---------------------------------------------------------------- destroying

		internal static void QueueDestroy(Object target, float delay)
		{
			pendingDestroys.Add(new Destruction { target = target, due = time + delay });
		}

		private static void RunDestroys()
		{
			foreach (Destruction d in pendingDestroys.ToArray())
			{
				if (d.due > time + 1e-4f) continue;
				pendingDestroys.Remove(d);
				DestroyNow(d.target);
			}
		}

		internal static void DestroyNow(Object target)
		{
			if (target.destroyed) return;
			GameObject go = target as GameObject;
			if (go == null && !(target is Component))
			{
				target.destroyed = true;
				return;
			}
			if (go == null)
			{
				Component c = (Component)target;
				// Destroying a Transform here destroys its whole game object, unlike Unity, which
				// refuses to destroy a Transform and logs an error instead.
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
				return;
			}
			List<Transform> all = new List<Transform>(go.transform.SelfAndDescendants());
			foreach (Transform t in all)
			{
				foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c);
			}
			if (go.transform.parent != null) go.transform.parent = null;
			foreach (Transform t in all)
			{
				t.gameObject.destroyed = true;
				objects.Remove(t.gameObject);
			}
		}

		private static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken && !mb.destroyed)
			{
				if (mb.enabled) Call(mb, "OnDisable");
				Call(mb, "OnDestroy");
			}
			c.destroyed = true;
			components.Remove(c);
			invocations.RemoveAll(i => i.owner == (object)c);
		}

		// ---------------------------------------------------------------- levels

		internal static void RequestLoad(string name, bool additive)
		{
			if (name == null || !Scenes.ContainsKey(name))
			{
				Print("error", "Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingLoads.Add(new Load { name = name, additive = additive });
		}

		private static void FinishLoads()
		{
			while (pendingLoads.Count > 0)
			{
				Load load = pendingLoads[0];
				if (!load.additive)
				{
					foreach (GameObject go in new List<GameObject>(SceneObjects()))
					{
						if (go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
					}
					loadedLevelName = load.name;
				}
				Print("scene", load.name + (load.additive ? " (additive)" : ""));
				Build(Scenes[load.name]);
				pendingLoads.RemoveAt(0);
			}
		}

		/// <summary>Something that a coroutine can wait for, such as a download.</summary>
		internal interface IPending { bool isDone { get; } }

		internal static void Quit()
		{
			quitRequested = true;
			Print("quit", "the game quits");
		}
	}
}
