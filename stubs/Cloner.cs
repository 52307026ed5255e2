// Stand-in for the Unity engine: Instantiate. Clones the whole hierarchy; a script is copied by its
// serialized fields (public, of a serializable type), an engine component by all its fields but
// the [NonSerialized] ones; references to objects inside the original point at the clone's copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		private static readonly Assembly engine = typeof(Object).Assembly;

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = Host.GameObjectOf(original);
			if (source == null) return CloneAsset(original);

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = null;
			Host.Build(() =>
			{
				clone = CloneHierarchy(source.transform, null, map).gameObject;
				clone.name = source.name + "(Clone)";
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				{
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				}
				Transform t = clone.transform;
				t.localPosition = position ?? source.transform.position;
				t.localRotation = rotation ?? source.transform.rotation;
			});
			return original is GameObject ? (Object)clone : (Object)map[original];
		}

		private static Object CloneAsset(Object original)
		{
			Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			CopyFields(original, copy, map);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		private static Transform CloneHierarchy(Transform source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.gameObject.name);
			go.tag = source.gameObject.tag;
			go.layer = source.gameObject.layer;
			map[source.gameObject] = go;
			Transform t = go.transform;
			map[source] = t;
			if (parent != null) t.parent = parent;
			t.localPosition = source.localPosition;
			t.localRotation = source.localRotation;
			t.localScale = source.localScale;
			foreach (Component c in source.gameObject.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(go);
				go.components.Add(copy);
				map[c] = copy;
				Host.Added(copy);
			}
			foreach (Transform child in source.children) CloneHierarchy(child, t, map);
			return t;
		}

		internal static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type type = from.GetType(); type != null && type != typeof(Component) && type != typeof(Object) && type != typeof(object); type = type.BaseType)
			{
				bool isEngine = type.Assembly == engine;
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					// A script's field is copied only when it is public and of a serializable
					// type, so a private field marked [SerializeField] keeps its default in the
					// clone, unlike Unity, whose Instantiate copies such fields too.
					if (!isEngine && (!f.IsPublic || !Serializable(f.FieldType))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		/// <summary>
		/// As Unity's deserializing does: a script's serialized strings, arrays, lists and plain
		/// serializable objects are never null.
		/// </summary>
		internal static void FillSerializedDefaults(Component c)
		{
			if (c.GetType().Assembly == engine) return;
			for (Type type = c.GetType(); type != null && type.Assembly != engine; type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					Type t = f.FieldType;
					if (f.IsInitOnly || f.IsNotSerialized || f.GetValue(c) != null || !Serializable(t) || typeof(Object).IsAssignableFrom(t)) continue;
					if (t == typeof(string)) f.SetValue(c, "");
					else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
					else if (!t.IsValueType && t.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(t));
				}
			}
		}

		private static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType && t.Assembly == engine) return true;
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IDictionary).IsAssignableFrom(t);
		}

		private static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			Type t = value.GetType();
			if (t.IsValueType || value is string || value is Delegate) return value;
			if (t.IsArray)
			{
				Array source = (Array)value;
				Array copy = Array.CreateInstance(t.GetElementType(), source.Length);
				for (int i = 0; i < source.Length; i++) copy.SetValue(CopyValue(source.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (t.IsSerializable && !(value is IDictionary))
			{
				object copy = Activator.CreateInstance(t, true);
				CopyPlain(value, copy, map);
				return copy;
			}
			return value;
		}

		private static void CopyPlain(object from, object to, Dictionary<object, object> map)
		{
			for (Type type = from.GetType(); type != null && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsNotSerialized) f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}
	}
}
