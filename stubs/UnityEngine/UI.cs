// Stand-in for the engine's UI widgets, events, sprites and Animator (not the engine's code): widgets keep their
// values as plain data; a Button's onClick runs its listeners when invoked (the host invokes it for a tap).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>Listeners added at run time (they are not copied by Instantiate, as in the engine).</summary>
	[Serializable]
	public class UnityEvent
	{
		[NonSerialized] private List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { (listeners ??= new List<UnityAction>()).Add(call); }

		public void Invoke()
		{
			if (listeners == null) return;
			EngineHost.live++;
			try
			{
				foreach (UnityAction a in listeners.ToArray()) a();
			}
			finally { EngineHost.live--; }
		}
	}

	[Serializable]
	public class UnityEvent<T0>
	{
		[NonSerialized] private List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { (listeners ??= new List<UnityAction<T0>>()).Add(call); }

		public void Invoke(T0 arg0)
		{
			if (listeners == null) return;
			EngineHost.live++;
			try
			{
				foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0);
			}
			finally { EngineHost.live--; }
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();

		/// <summary>Whether the press is on a UI widget (set by the host: EngineHost.PointerOverUI).</summary>
		public bool IsPointerOverGameObject() { return EngineHost.PointerOverUI; }
	}
}

namespace UnityEngine
{
	public class Sprite : Object { }

	public sealed class CanvasGroup : Component
	{
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class RuntimeAnimatorController : Object { }

	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; internal set; }

		public bool IsName(string name) { return false; }
	}

	/// <summary>Keeps its bool parameters and controller; it plays nothing, so it is in no state.</summary>
	public sealed class Animator : Behaviour
	{
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }

		public bool IsInTransition(int layerIndex) { return false; }

		public void StartPlayback() { }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		[SerializeField] private string m_Text = "";

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		[SerializeField] private float m_FillAmount = 1f;

		/// <summary>Kept in 0..1.</summary>
		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] private bool m_IsOn = true;
		public ToggleEvent onValueChanged = new ToggleEvent();

		/// <summary>Setting a new value calls onValueChanged.</summary>
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		[Serializable]
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] private float m_Value;
		public SliderEvent onValueChanged = new SliderEvent();

		/// <summary>Kept in 0..1; a new value calls onValueChanged.</summary>
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (m_Value == v) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}
}
