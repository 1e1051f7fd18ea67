// Stand-in for Unity UI (UnityEngine.EventSystems): receives the OnScroll event.
namespace UnityEngine.EventSystems
{
    public interface IScrollHandler : IEventSystemHandler
    {
        void OnScroll(PointerEventData eventData);
    }
}
