// Stand-in for the Unity engine (UnityEngine.EventSystems: EventSystem, UIBehaviour, BaseEventData,
// PointerEventData, the pointer handler interfaces). Nothing raycasts here: the host delivers pointer events by
// calling the handlers (e.g. button.OnPointerClick(new PointerEventData(EventSystem.current))).
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        internal bool IsActive() => enabled && gameObject.activeInHierarchy;
    }

    /// <summary>EventSystem.current is the first active EventSystem, or one created on demand.</summary>
    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        GameObject m_Selected;

        public static EventSystem current
        {
            get
            {
                if (!s_Current) s_Current = FindObjectOfType<EventSystem>() ?? new GameObject("EventSystem").AddComponent<EventSystem>();
                return s_Current;
            }
        }

        public GameObject currentSelectedGameObject => m_Selected ? m_Selected : null;

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (m_Selected && m_Selected != selected && m_Selected.GetComponent<UI.InputField>() is UI.InputField field) field.isFocused = false;
            m_Selected = selected;
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public InputButton button;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
}
