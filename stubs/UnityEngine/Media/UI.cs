// Stand-in for the Unity engine's UI system (Canvas, UnityEngine.UI graphics and controls, UnityEngine.Events): components keep what is set on them; nothing is laid out or drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>Runtime listeners only (no inspector-set listeners here); Invoke calls them in order.</summary>
	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	[Serializable]
	public abstract class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		/// <summary>0..1 (clamped).</summary>
		public float fillAmount { get { return m_Fill; } set { m_Fill = Mathf.Clamp01(value); } }
		float m_Fill = 1f;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public Graphic targetGraphic { get; set; }

		public bool IsInteractable() => interactable && IsActive();
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		/// <summary>A click: onClick runs when the button is active, enabled and interactable.</summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsInteractable()) onClick.Invoke();
		}
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		float m_Value, m_Min, m_Max = 1f;
		bool m_Whole;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float minValue { get { return m_Min; } set { m_Min = value; Set(m_Value, true); } }
		public float maxValue { get { return m_Max; } set { m_Max = value; Set(m_Value, true); } }
		public bool wholeNumbers { get { return m_Whole; } set { m_Whole = value; Set(m_Value, true); } }

		/// <summary>Clamped to min..max (rounded when wholeNumbers); a change raises onValueChanged.</summary>
		public float value { get { return m_Value; } set { Set(value, true); } }

		void Set(float input, bool sendCallback)
		{
			float v = Mathf.Clamp(input, Math.Min(m_Min, m_Max), Math.Max(m_Min, m_Max));
			if (m_Whole) v = Mathf.Round(v);
			if (v == m_Value) return;
			m_Value = v;
			if (sendCallback) onValueChanged.Invoke(v);
		}
	}
}
