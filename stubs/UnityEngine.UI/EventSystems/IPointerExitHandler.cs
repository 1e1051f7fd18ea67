// Stand-in for Unity UI (UnityEngine.EventSystems): receives the OnPointerExit event.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
