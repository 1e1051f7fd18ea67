// Stand-in for Unity UI (UnityEngine.EventSystems): receives the OnPointerEnter event.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
