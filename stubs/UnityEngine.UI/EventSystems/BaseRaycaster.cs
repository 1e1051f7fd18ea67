// Stand-in for Unity UI (UnityEngine.EventSystems): the base of raycasters; nothing is cast.
namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
