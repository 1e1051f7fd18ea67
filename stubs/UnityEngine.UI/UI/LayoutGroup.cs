// Stand-in for Unity UI (UnityEngine.UI): the base of layout groups; nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
    }
}
