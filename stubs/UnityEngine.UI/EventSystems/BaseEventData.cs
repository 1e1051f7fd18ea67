// Stand-in for Unity UI (UnityEngine.EventSystems): the data of a UI event.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
