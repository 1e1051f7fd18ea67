// Stand-in for Unity UI (UnityEngine.EventSystems): receives the OnPointerUp event.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
