// Stand-in for Unity UI (UnityEngine.EventSystems): receives the OnDrop event.
namespace UnityEngine.EventSystems
{
    public interface IDropHandler : IEventSystemHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
