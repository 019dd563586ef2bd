// Stand-in for UnityEngine.EventSystems' EventSystem, BaseEventData and PointerEventData (Unity can't be had here): the data a pointer handler gets; there is no pointer device.
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1
        }

        public InputButton button;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }
}
