// Stand-in for the Unity engine: the Transform hierarchy (local and world position, rotation and
// scale, parenting that keeps the world pose, paths with slashes).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		private Vector3 m_LocalPosition;
		private Quaternion m_LocalRotation = Quaternion.identity;
		private Vector3 m_LocalScale = Vector3.one;
		[System.NonSerialized] private Transform m_Parent;
		[System.NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value.Unit(); } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		/// <summary>
		/// Internal here; Unity's lossyScale is public.
		/// </summary>
		internal Vector3 lossyScale
		{
			get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); }
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (value == m_Parent) return;
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				if (m_Parent != null) m_Parent.children.Remove(this);
				m_Parent = value;
				if (value != null) value.children.Add(this);
				Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
				m_LocalScale = new Vector3(Div(worldScale.x, parentScale.x), Div(worldScale.y, parentScale.y), Div(worldScale.z, parentScale.z));
				rotation = worldRotation;
				position = worldPosition;
			}
		}

		private static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_Parent != null) t = t.m_Parent;
				return t;
			}
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			// Scales by lossyScale and then rotates, so under a rotated parent with non-uniform
			// scale the result differs from Unity, whose matrix keeps the resulting skew.
			Vector3 local = rotation * Vector3.Scale(lossyScale, point);
			return position + local;
		}

		internal Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 s = lossyScale;
			return new Vector3(Div(local.x, s.x), Div(local.y, s.y), Div(local.z, s.z));
		}

		/// <summary>The box with this local center and size, seen in the world.</summary>
		internal Bounds BoxBounds(Vector3 center, Vector3 size)
		{
			Quaternion r = rotation;
			Vector3 s = Vector3.Scale(lossyScale, size) * 0.5f;
			Vector3 ax = r * new Vector3(s.x, 0, 0), ay = r * new Vector3(0, s.y, 0), az = r * new Vector3(0, 0, s.z);
			Vector3 half = new Vector3(System.Math.Abs(ax.x) + System.Math.Abs(ay.x) + System.Math.Abs(az.x), System.Math.Abs(ax.y) + System.Math.Abs(ay.y) + System.Math.Abs(az.y), System.Math.Abs(ax.z) + System.Math.Abs(ay.z) + System.Math.Abs(az.z));
			return new Bounds(TransformPoint(center), half * 2f);
		}

		/// <summary>Moves along this object's own axes.</summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		/// <summary>Euler angles in degrees, about the local axes.</summary>
		public void Rotate(Vector3 eulerAngles) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
		public void Rotate(Vector3 axis, float angle) { m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis); }

		/// <summary>The angle is in radians.</summary>
		public void RotateAroundLocal(Vector3 axis, float angle) { Rotate(axis, angle * Mathf.Rad2Deg); }

		public int GetChildCount() { return children.Count; }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>A path of child names separated by slashes.</summary>
		public Transform Find(string name)
		{
			Transform current = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.gameObject.name == part && !child.destroyed) { next = child; break; }
				}
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform child in children.ToArray())
			{
				foreach (Transform t in child.SelfAndDescendants()) yield return t;
			}
		}
	}
}
