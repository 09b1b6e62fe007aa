// Stand-in for the Unity engine's UI system (Canvas, CanvasGroup, UnityEngine.UI graphics and controls, UnityEngine.Events): components keep what is set on them; nothing is laid out or drawn.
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
		public float planeDistance { get; set; } = 100f;
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public bool overrideSorting { get; set; }
		public float scaleFactor { get; set; } = 1f;
	}

	public class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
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
		public Material material { get; set; }
		public bool raycastTarget { get; set; } = true;

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { Color c = color; c.a = alpha; color = c; }
		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { color = targetColor; }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public bool supportRichText { get; set; } = true;
		public bool resizeTextForBestFit { get; set; }
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }

		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get { return m_Override ?? sprite; } set { m_Override = value; } }
		Sprite m_Override;
		public Type type { get; set; }
		public bool preserveAspect { get; set; }
		/// <summary>0..1 (clamped).</summary>
		public float fillAmount { get { return m_Fill; } set { m_Fill = Mathf.Clamp01(value); } }
		float m_Fill = 1f;
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
	}

	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
	{
		public bool interactable { get; set; } = true;
		public Graphic targetGraphic { get; set; }
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }

		public bool IsInteractable() => interactable && IsActive();

		/// <summary>Makes this the EventSystem's selected object (when there is an EventSystem).</summary>
		public virtual void Select()
		{
			if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
		}

		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler, ISubmitHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

		/// <summary>A click: onClick runs when the button is active, enabled and interactable.</summary>
		public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
		public virtual void OnSubmit(BaseEventData eventData) { Press(); }

		void Press()
		{
			if (IsInteractable()) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		bool m_IsOn;
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		public bool isOn
		{
			get { return m_IsOn; }
			set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
		}

		public virtual void OnPointerClick(PointerEventData eventData) { if (IsInteractable()) isOn = !isOn; }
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
		public float normalizedValue
		{
			get { return Mathf.Approximately(m_Min, m_Max) ? 0 : Mathf.InverseLerp(m_Min, m_Max, value); }
			set { this.value = Mathf.Lerp(m_Min, m_Max, value); }
		}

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
