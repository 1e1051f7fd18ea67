// Stand-in for DOTween (DG.Tweening): controls a created tween.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null)
            {
                return;
            }
            t.DoKill(complete);
        }

        public static void Complete(this Tween t)
        {
            // Here a null tween throws in Complete, Play and Elapsed, where DOTween checks for a
            // null tween and returns without throwing.
            t.CompleteNow();
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t.active && !t.isComplete)
            {
                t.isPlaying = true;
            }
            return t;
        }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active)
            {
                return;
            }
            t.Rewind(includeDelay);
            t.isPlaying = true;
        }

        public static bool IsActive(this Tween t)
        {
            return t != null && t.active;
        }

        public static bool IsPlaying(this Tween t)
        {
            return t != null && t.active && t.isPlaying;
        }

        public static float Elapsed(this Tween t, bool includeLoops = true)
        {
            if (includeLoops || t.duration <= 0f)
            {
                return t.elapsed;
            }
            return t.isComplete ? t.duration : t.elapsed % t.duration;
        }

        public static float ElapsedPercentage(this Tween t, bool includeLoops = true)
        {
            if (includeLoops)
            {
                return t.loops < 0 || t.FullDuration <= 0f ? 0f : t.elapsed / t.FullDuration;
            }
            return t.duration <= 0f ? 1f : t.Elapsed(false) / t.duration;
        }

        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            return new WaitForTween(t, false);
        }

        public static CustomYieldInstruction WaitForStart(this Tween t)
        {
            return new WaitForTween(t, true);
        }
    }
}
