// Stand-in for the Unity engine's UnityEngine.EventSystems (handler interfaces, event data, UIBehaviour): no input module; tests call the handlers directly.
namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() => enabled && gameObject.activeInHierarchy;
	}

	public class PointerEventData { }
}
