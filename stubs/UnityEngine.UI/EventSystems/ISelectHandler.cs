// Stand-in for Unity UI (UnityEngine.EventSystems): receives the OnSelect event.
namespace UnityEngine.EventSystems
{
    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }
}
