// Stand-in for Unity UI (UnityEngine.EventSystems): the raycaster against 3D colliders; nothing is cast.
namespace UnityEngine.EventSystems
{
    public class PhysicsRaycaster : BaseRaycaster
    {
    }
}
