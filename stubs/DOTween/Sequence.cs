// Stand-in for DOTween (DG.Tweening): a timeline of nested tweens, intervals and callbacks.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        private readonly List<SequenceItem> items = new List<SequenceItem>();
        private float lastAppendTime;
        private int currentLoop;

        internal Sequence()
        {
            easeType = Ease.Linear;
            TweenManager.Add(this);
        }

        public Sequence Append(Tween t)
        {
            lastAppendTime = duration;
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Insert(lastAppendTime, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            TweenManager.Remove(t);
            t.sequenceParent = this;
            if (t.loops < 0)
            {
                t.loops = 1;
            }
            items.Add(new SequenceItem { time = atPosition, tween = t });
            duration = Math.Max(duration, atPosition + t.delay + t.FullDuration);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new SequenceItem { time = duration, callback = callback });
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            lastAppendTime = duration;
            duration += interval;
            return this;
        }

        internal override void Apply(float position, int loopIndex)
        {
            if (loopIndex != currentLoop)
            {
                currentLoop = loopIndex;
                foreach (var item in items)
                {
                    item.fired = false;
                    if (item.tween != null)
                    {
                        item.tween.Rewind(true);
                    }
                }
            }
            float time = duration > 0f ? Eased(position, 0) * duration : 0f;
            foreach (var item in items)
            {
                if (item.callback != null)
                {
                    if (!item.fired && time >= item.time)
                    {
                        item.fired = true;
                        Fire(item.callback);
                    }
                    continue;
                }
                var t = item.tween;
                float local = time - item.time;
                if (!t.active || t.isComplete || local < t.delay)
                {
                    continue;
                }
                t.delayElapsed = t.delay;
                t.Goto(Math.Min(local - t.delay, t.FullDuration));
            }
        }

        internal void KillNested()
        {
            foreach (var item in items)
            {
                if (item.tween != null)
                {
                    item.tween.active = false;
                }
            }
        }

        private class SequenceItem
        {
            public float time;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }
    }
}
