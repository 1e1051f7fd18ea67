// Stand-in for Unity UI (UnityEngine.EventSystems): receives the OnInitializePotentialDrag event.
namespace UnityEngine.EventSystems
{
    public interface IInitializePotentialDragHandler : IEventSystemHandler
    {
        void OnInitializePotentialDrag(PointerEventData eventData);
    }
}
