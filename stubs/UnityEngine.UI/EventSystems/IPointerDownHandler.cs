// Stand-in for Unity UI (UnityEngine.EventSystems): receives the OnPointerDown event.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
