// Stand-in for the Unity engine's UnityEngine.EventSystems (handler interfaces, event data, EventSystem, UIBehaviour): no input module; tests call the handlers directly.
using System;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => enabled && gameObject.activeInHierarchy;
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { currentInputModule = null; selectedObject = eventSystem?.currentSelectedGameObject; }
		public object currentInputModule { get; }
		public GameObject selectedObject { get; set; }
		public bool used { get; private set; }
		public void Use() { used = true; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public int clickCount { get; set; }
		public InputButton button { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerEnter { get; set; }
	}

	/// <summary>Keeps the selected object; <see cref="current"/> is the last enabled EventSystem.</summary>
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		public GameObject currentSelectedGameObject { get; private set; }
		public GameObject firstSelectedGameObject { get; set; }

		public void SetSelectedGameObject(GameObject selected)
		{
			if (currentSelectedGameObject == selected) return;
			GameObject old = currentSelectedGameObject;
			currentSelectedGameObject = selected;
			if (old) foreach (IDeselectHandler h in old.GetComponents<IDeselectHandler>()) h.OnDeselect(new BaseEventData(this));
			if (selected) foreach (ISelectHandler h in selected.GetComponents<ISelectHandler>()) h.OnSelect(new BaseEventData(this));
		}

		void OnEnable() { current = this; }
		void OnDisable() { if (current == this) current = null; }
	}
}
