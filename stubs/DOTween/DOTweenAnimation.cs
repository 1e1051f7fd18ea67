// Stand-in for DOTween Pro (DG.Tweening): a tween set up in the inspector. Nothing sets one up here, so
// its tween stays null and playing it does nothing.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public Tween tween;

        public void DOPlayForward()
        {
            if (tween != null)
            {
                tween.Play();
            }
        }

        public void DOPlayBackwards()
        {
            if (tween != null)
            {
                tween.Play();
            }
        }
    }
}
