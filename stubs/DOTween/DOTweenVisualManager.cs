// Stand-in for DOTween Pro (DG.Tweening): replays the DOTweenAnimations of its object when enabled; it does nothing here.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenVisualManager : MonoBehaviour
    {
    }
}
