// Stand-in for Unity UI (UnityEngine.EventSystems): receives the OnDeselect event.
namespace UnityEngine.EventSystems
{
    public interface IDeselectHandler : IEventSystemHandler
    {
        void OnDeselect(BaseEventData eventData);
    }
}
