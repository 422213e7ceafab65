// Stand-in for UnityEngine.EventSystems: UIBehaviour, EventSystem (selection, pointer-over flag set by the host), event data, handler interfaces.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return enabled && gameObject.activeInHierarchy; }
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem s_Current;
        private GameObject selected;

        // Created on first use when the scene has none, as a scene's EventSystem object would be.
        public static EventSystem current
        {
            get
            {
                if (s_Current == null) s_Current = new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
        }

        public GameObject currentSelectedGameObject => selected;
        public void SetSelectedGameObject(GameObject go) { selected = go; }

        // The host says whether the pointer (touch) is over UI; nothing is rendered to hit-test against.
        internal bool pointerOverUI;
        public bool IsPointerOverGameObject() { return pointerOverUI; }
        public bool IsPointerOverGameObject(int pointerId) { return pointerOverUI; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { }
    public interface IPointerUpHandler : IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { }
    public interface IPointerExitHandler : IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { }
    public interface IDragHandler : IEventSystemHandler { }
    public interface IEndDragHandler : IEventSystemHandler { }
}
