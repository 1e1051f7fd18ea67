// Stand-in for DOTween (DG.Tweening): the base of tweens and sequences. It waits its delay, then moves
// through its loops as the frames advance, and fires its callbacks.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object id;
        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType = Ease.OutQuad;
        internal AnimationCurve easeCurve;
        internal bool isIndependentUpdate = DOTween.defaultTimeScaleIndependent;
        internal bool autoKill = true;
        internal bool isSpeedBased;
        internal TweenCallback onStart;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal TweenCallback onKill;

        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool startupDone;
        internal bool startFired;
        internal float delayElapsed;
        internal float elapsed;
        internal Sequence sequenceParent;

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        internal virtual void Startup()
        {
        }

        internal abstract void Apply(float position, int loopIndex);

        internal float Eased(float position, int loopIndex)
        {
            float t = duration > 0f ? Mathf.Clamp01(position / duration) : 1f;
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1)
            {
                t = 1f - t;
            }
            return EaseManager.Evaluate(easeType, easeCurve, t);
        }

        /// <summary>
        /// The delta is used as given: this stub has no global or per-tween time scale, unlike
        /// DOTween, which multiplies the delta by both.
        /// </summary>
        internal void Advance(float deltaTime)
        {
            if (!active || !isPlaying || isComplete)
            {
                return;
            }
            if (delayElapsed < delay)
            {
                delayElapsed += deltaTime;
                if (delayElapsed < delay)
                {
                    return;
                }
                deltaTime = delayElapsed - delay;
                delayElapsed = delay;
            }
            Goto(elapsed + deltaTime);
        }

        internal void Goto(float time)
        {
            if (!startupDone)
            {
                startupDone = true;
                Startup();
            }
            if (!startFired)
            {
                startFired = true;
                Fire(onStart);
            }
            bool completes = duration <= 0f || (loops >= 0 && time >= duration * loops);
            int loopIndex;
            float position;
            if (completes)
            {
                elapsed = duration * Math.Max(loops, 1);
                loopIndex = Math.Max(loops, 1) - 1;
                position = duration;
            }
            else
            {
                elapsed = time;
                loopIndex = (int)(time / duration);
                position = time - loopIndex * duration;
            }
            if (!SafeApply(position, loopIndex))
            {
                return;
            }
            Fire(onUpdate);
            if (completes)
            {
                isComplete = true;
                isPlaying = false;
                Fire(onComplete);
                if (autoKill && sequenceParent == null)
                {
                    DoKill(false);
                }
            }
        }

        internal void CompleteNow()
        {
            if (!active || isComplete || loops < 0)
            {
                return;
            }
            delayElapsed = delay;
            Goto(FullDuration);
        }

        internal void Rewind(bool includeDelay)
        {
            isComplete = false;
            elapsed = 0f;
            if (includeDelay)
            {
                delayElapsed = 0f;
            }
            if (startupDone)
            {
                SafeApply(0f, 0);
            }
        }

        internal void DoKill(bool complete)
        {
            if (!active)
            {
                return;
            }
            if (complete)
            {
                CompleteNow();
                if (!active)
                {
                    return;
                }
            }
            active = false;
            isPlaying = false;
            var sequence = this as Sequence;
            if (sequence != null)
            {
                sequence.KillNested();
            }
            TweenManager.Remove(this);
            Fire(onKill);
        }

        internal bool IsFor(object targetOrId)
        {
            return Equals(targetOrId, id) || Equals(targetOrId, target);
        }

        private bool SafeApply(float position, int loopIndex)
        {
            try
            {
                Apply(position, loopIndex);
                return true;
            }
            catch (Exception e)
            {
                // DOTween's safe mode: a tween whose target is gone is killed.
                Debug.LogWarning("DOTween: target or field is missing/null, the tween is killed. " + e.Message);
                DoKill(false);
                return false;
            }
        }

        internal static void Fire(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: an error inside a tween callback was taken care of. " + e);
            }
        }
    }
}
