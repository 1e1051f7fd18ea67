// Stand-in for Unity UI (UnityEngine.EventSystems): receives the OnDrag event.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
