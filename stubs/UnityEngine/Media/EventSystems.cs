// Stand-in for the Unity engine's UnityEngine.EventSystems (handler interfaces, event data, UIBehaviour): no input module; tests call the handlers directly.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => enabled && gameObject.activeInHierarchy;
	}

	public class BaseEventData
	{
		public bool used { get; private set; }
		public void Use() { used = true; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }

		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 pressPosition { get; set; }
		public int clickCount { get; set; }
		public InputButton button { get; set; }
	}
}
