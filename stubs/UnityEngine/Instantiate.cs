// Stand-in for the engine's object copying (not the engine's code): Instantiate copies a GameObject hierarchy
// (or another Object) field by field over the fields the engine saves; references into the copied hierarchy
// (directly, in lists or arrays, inside [Serializable] classes) point into the copy, other references stay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject root = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (root == null)
			{
				Object copyOfAsset = (Object)New(original.GetType());
				copyOfAsset.name = original.name + "(Clone)";
				CopyFields(original, copyOfAsset, map, 0);
				return copyOfAsset;
			}
			bool deferred = EngineHost.building > 0 || EngineHost.live == 0;
			EngineHost.building++;
			GameObject copy;
			try
			{
				copy = CopyTree(root, null, map);
				foreach (KeyValuePair<object, object> kv in map)
					if (kv.Key is Component c) CopyFields(c, kv.Value, map, 0);
				copy.name = root.name + "(Clone)";
				copy.transform.localPosition = position ?? root.transform.position;
				copy.transform.localRotation = rotation ?? root.transform.rotation;
			}
			finally { EngineHost.building--; }
			if (!deferred)
			{
				foreach (Transform t in copy.transform.Tree()) t.gameObject.pending = false;
				EngineHost.live++;
				try { EngineHost.ActivateTree(copy); }
				finally { EngineHost.live--; }
			}
			return (Object)map[original];
		}

		private static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform) { tag = src.tag, layer = src.layer };
			go._activeSelf = src._activeSelf;
			if (parent != null) go.transform.AttachCopy(parent);
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed) map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>The fields the engine saves: public or [SerializeField], not [NonSerialized], not readonly.</summary>
		internal static IEnumerable<FieldInfo> SavedFields(Type type)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(flags))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
						yield return f;
		}

		private static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in SavedFields(src.GetType()))
			{
				object v = f.GetValue(src);
				if (Copy(v, f.FieldType, map, depth, out object copied)) f.SetValue(dst, copied);
			}
		}

		/// <summary>The copy of a saved value; false for values the engine does not save (the copy keeps its own).</summary>
		private static bool Copy(object v, Type declared, Dictionary<object, object> map, int depth, out object result)
		{
			result = null;
			// A null field is copied as null, unlike Unity's serializer, which turns a null field
			// of a [Serializable] class into a new empty instance.
			if (v == null) return !typeof(Delegate).IsAssignableFrom(declared);
			Type t = v.GetType();
			if (v is Object o)
			{
				result = map.TryGetValue(o, out object mapped) ? mapped : o;
				return true;
			}
			if (t.IsValueType || v is string)
			{
				result = v;
				return true;
			}
			if (depth > 10) return false;
			if (v is Array a)
			{
				Array arr = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					if (Copy(a.GetValue(i), t.GetElementType(), map, depth + 1, out object e)) arr.SetValue(e, i);
				result = arr;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)v)
					list.Add(Copy(item, t.GetGenericArguments()[0], map, depth + 1, out object e) ? e : null);
				result = list;
				return true;
			}
			// Copies by the value's own type, so a subclass held in a field of a base type stays a
			// subclass, unlike Unity, which saves such a field (without SerializeReference) as the
			// declared type only.
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t))
			{
				result = New(t);
				CopyFields(v, result, map, depth + 1);
				return true;
			}
			return false;
		}

		private static object New(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true)
				: RuntimeHelpers.GetUninitializedObject(t);
		}
	}
}
