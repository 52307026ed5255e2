// Stand-in for the Unity engine: MonoBehaviour with the Invoke family and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Host.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }

		/// <summary>Runs to the first yield now, then resumes each frame after the invokes.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
