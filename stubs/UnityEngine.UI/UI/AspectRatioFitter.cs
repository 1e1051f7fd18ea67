// Stand-in for Unity UI (UnityEngine.UI): sizes a rect to an aspect ratio; only its mode enum is used.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class AspectRatioFitter : UIBehaviour
    {
        public enum AspectMode
        {
            None,
            WidthControlsHeight,
            HeightControlsWidth,
            FitInParent,
            EnvelopeParent
        }
    }
}
