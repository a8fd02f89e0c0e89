// Stand-in for the engine's Component, Behaviour and MonoBehaviour (not the engine's code): components belong to a
// GameObject; a MonoBehaviour receives the engine's messages (see EngineHost.cs) and runs coroutines (Coroutines.cs).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.transform; } }

		public override string name
		{
			get { return go.name; }
			set { go.name = value; }
		}

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public T[] GetComponents<T>() { return go.GetComponents<T>(); }

		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		[SerializeField] private bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				EnabledChanged();
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && go.activeInHierarchy; } }

		internal virtual void EnabledChanged() { }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledState, started;

		internal override void EnabledChanged()
		{
			if (!go.Live || !go.activeInHierarchy || !awoken) return;
			if (enabled) EngineHost.Wake(this);
			else EngineHost.Disable(this);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }

		/// <summary>Starts the method of that name (an IEnumerator method of this behaviour) as a coroutine.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			var routine = EngineHost.Invoke(this, methodName, null) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Coroutine.Start(this, routine, methodName);
		}

		/// <summary>
		/// Only the string form of StopCoroutine is here; Unity can also stop a coroutine by its
		/// IEnumerator or Coroutine.
		/// </summary>
		public void StopCoroutine(string methodName) { Coroutine.Stop(this, c => c.method == methodName); }

		/// <summary>
		/// Internal in this stub, so game code can't call StopAllCoroutines, unlike Unity, where it
		/// is public.
		/// </summary>
		internal void StopAllCoroutines() { Coroutine.Stop(this, c => true); }
	}
}
