// Stand-in for Unity UI (UnityEngine.EventSystems): receives the OnEndDrag event.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
