// Stand-in for Unity UI (UnityEngine.EventSystems): marks a receiver of UI events.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }
}
