// Stand-in for Unity UI (UnityEngine.EventSystems): receives the OnBeginDrag event.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
