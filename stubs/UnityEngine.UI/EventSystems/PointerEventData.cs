// Stand-in for Unity UI (UnityEngine.EventSystems): the data of a pointer event.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }

        public Camera pressEventCamera { get; set; }

        public InputButton button { get; set; }

        public enum InputButton
        {
            Left,
            Right,
            Middle
        }
    }
}
