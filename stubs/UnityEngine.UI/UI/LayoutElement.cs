// Stand-in for Unity UI (UnityEngine.UI): the layout sizes of an element; it keeps its values.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour
    {
        public bool ignoreLayout { get; set; }

        public float minWidth { get; set; } = -1f;

        public float minHeight { get; set; } = -1f;
    }
}
