// Stand-in for the Unity engine's UI system (Canvas, UnityEngine.UI graphics and controls, UnityEngine.Events): components keep what is set on them; nothing is laid out or drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	/// <summary>Runtime listeners only (no inspector-set listeners here); Invoke calls them in order.</summary>
	[Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Button : UIBehaviour
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		/// <summary>A click: onClick runs when the button is active and enabled.</summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive()) onClick.Invoke();
		}
	}

	public class Slider : UIBehaviour
	{
		float m_Value, m_Max = 1f;
		bool m_Whole;

		public float maxValue { get { return m_Max; } set { m_Max = value; Set(m_Value); } }
		public bool wholeNumbers { get { return m_Whole; } set { m_Whole = value; Set(m_Value); } }

		/// <summary>Clamped to 0..maxValue (rounded when wholeNumbers).</summary>
		public float value { get { return m_Value; } set { Set(value); } }

		void Set(float input)
		{
			float v = Mathf.Clamp(input, Math.Min(0f, m_Max), Math.Max(0f, m_Max));
			if (m_Whole) v = Mathf.Round(v);
			m_Value = v;
		}
	}
}
