// Stand-in for the Unity engine: input from the host's pointer and keys (the mouse, or on the
// Android and iPhone platforms also Input.touches, as on a device), and the screen.
namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		internal int m_FingerId;
		internal Vector2 m_Position;
		internal TouchPhase m_Phase;

		public int fingerId { get { return m_FingerId; } }
		public Vector2 position { get { return m_Position; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	public sealed class Input
	{
		// What the host's device gives: the pointer (a finger or the mouse) and the Escape key.
		internal static Vector3 pointer;
		internal static bool pressed;
		internal static bool escape;

		// The state seen by the scripts during a frame.
		private static Vector3 framePointer;
		private static Vector3 lastPointer;
		private static bool framePressed;
		private static bool lastPressed;
		private static bool frameEscape;

		public static bool multiTouchEnabled = true;
		public static Vector3 acceleration = new Vector3(0, 0, -1);

		/// <summary>Called by the host at the start of each frame.</summary>
		internal static void BeginFrame()
		{
			lastPointer = framePointer;
			lastPressed = framePressed;
			framePointer = pointer;
			framePressed = pressed;
			frameEscape = escape;
		}

		public static Vector3 mousePosition { get { return framePointer; } }
		public static bool GetMouseButton(int button) { return button == 0 && framePressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && framePressed && !lastPressed; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !framePressed && lastPressed; }
		public static bool GetKey(KeyCode key) { return key == KeyCode.Escape && frameEscape; }

		/// <summary>One finger while it touches the screen and in the frame it lifts; none off the phone platforms.</summary>
		public static Touch[] touches
		{
			get
			{
				bool phone = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
				if (!phone || (!framePressed && !lastPressed)) return new Touch[0];
				TouchPhase phase = !lastPressed ? TouchPhase.Began : !framePressed ? TouchPhase.Ended
					: framePointer != lastPointer ? TouchPhase.Moved : TouchPhase.Stationary;
				return new Touch[] { new Touch { m_FingerId = 0, m_Position = framePointer, m_Phase = phase } };
			}
		}
	}

	public sealed class Screen
	{
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
		public static bool autorotateToLandscapeLeft = true;
		public static bool autorotateToLandscapeRight = true;
	}
}
