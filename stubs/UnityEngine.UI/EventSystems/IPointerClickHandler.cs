// Stand-in for Unity UI (UnityEngine.EventSystems): receives the OnPointerClick event.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
