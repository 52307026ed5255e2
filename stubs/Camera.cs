// Stand-in for the Unity engine: orthographic cameras. Camera.main is the
// first enabled camera tagged "MainCamera".
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>Half the height of the view in world units.</summary>
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				foreach (Camera c in All())
				{
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				}
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		internal static List<Camera> All()
		{
			List<Camera> list = new List<Camera>();
			foreach (Object o in Host.FindAll(typeof(Camera))) list.Add((Camera)o);
			return list;
		}

		private float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public float GetScreenWidth() { return Screen.width; }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / HalfWidth + 1f) * 0.5f * Screen.width, (local.y / orthographicSize + 1f) * 0.5f * Screen.height, local.z);
		}

		/// <summary>The z of the point is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * HalfWidth, (position.y / Screen.height * 2f - 1f) * orthographicSize, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.rotation * Vector3.forward);
		}
	}
}
