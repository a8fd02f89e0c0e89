// Stand-in for the engine's GameObject (not the engine's code): a named object holding a Transform and components,
// with its own active flag; Find and FindGameObjectWithTag see only active objects of the scene (no prefabs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset, pending, keepOnLoad;
		private Transform _transform;
		internal bool _activeSelf = true;

		/// <summary>
		/// A plain field here that accepts any string, unlike Unity, whose tag setter throws for a
		/// tag not defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		internal GameObject(string name, bool rect)
		{
			this.name = name;
			_transform = rect ? new RectTransform() : new Transform();
			_transform.go = this;
			components.Add(_transform);
			EngineHost.Register(this);
		}

		public Transform transform { get { return _transform; } }

		/// <summary>In the scene and past its builder: messages reach it.</summary>
		internal bool Live { get { return !isAsset && !pending && !destroyed; } }

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get { return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			if (!Live || was == activeInHierarchy) return;
			if (value) EngineHost.ActivateTree(this);
			else EngineHost.DeactivateTree(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) && !(_transform is RectTransform))
			{
				// A RectTransform takes the place of the plain Transform.
				var rt = new RectTransform { go = this };
				_transform.MoveTo(rt);
				components[components.IndexOf(_transform)] = rt;
				_transform = rt;
				return rt;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb && !isAsset)
			{
				EngineHost.behaviours.Add(mb);
				if (Live && activeInHierarchy) EngineHost.Wake(mb);
			}
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		internal Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(this, list, includeInactive);
			return list.ToArray();
		}

		private static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (c is T t && !c.destroyed) list.Add(t);
			foreach (Transform child in go._transform.children)
				Collect(child.gameObject, list, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>Calls the method of that name on every behaviour of this (active) object.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (!destroyed && activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed)
						received |= EngineHost.Call(mb, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}

		/// <summary>
		/// Compares the whole name, so a name with slashes is taken literally, unlike Unity, which
		/// reads a slash as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		/// <summary>
		/// A tag that was never defined just finds nothing and gives null in this stub, unlike
		/// Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineHost.objects)
				if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}
}
