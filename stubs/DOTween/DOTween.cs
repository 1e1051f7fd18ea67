// Stand-in for DOTween (DG.Tweening): the static entry point that creates and controls tweens.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static bool defaultTimeScaleIndependent;

        /// <summary>
        /// All three arguments are ignored in this stub, unlike DOTween, which applies recycling,
        /// safe mode and log behaviour; only the runner is created.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            TweenManager.EnsureRunner();
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => Mathf.Abs(b - a));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new TweenerCore<int>(getter, setter, endValue, duration, (a, b, t) => (int)System.Math.Round(a + (b - a) * t), (a, b) => System.Math.Abs(b - a));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return new TweenerCore<Vector2>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => (b - a).magnitude);
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => (b - a).magnitude);
        }

        public static Tweener To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration)
        {
            return new TweenerCore<Vector4>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => (b - a).magnitude);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return new TweenerCore<Color>(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, null);
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            var tweener = new TweenerCore<float>(null, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => Mathf.Abs(b - a));
            tweener.startValue = startValue;
            return tweener;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            var found = TweenManager.Find(targetOrId);
            foreach (var t in found)
            {
                t.DoKill(complete);
            }
            return found.Count;
        }

        public static int KillAll(bool complete = false)
        {
            return Kill(null, complete);
        }

        public static int Complete(object targetOrId)
        {
            var found = TweenManager.Find(targetOrId);
            foreach (var t in found)
            {
                t.CompleteNow();
            }
            return found.Count;
        }

        public static bool IsTweening(object targetOrId)
        {
            return TweenManager.Find(targetOrId).Count > 0;
        }
    }
}
