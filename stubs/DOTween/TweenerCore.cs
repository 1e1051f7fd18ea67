// Stand-in for DOTween (DG.Tweening): tweens a value of type T from its start to its end value.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public class TweenerCore<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, float> distance;
        internal T startValue;
        internal T endValue;
        internal Action startup;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, float> distance)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.distance = distance;
            TweenManager.Add(this);
        }

        internal override void Startup()
        {
            if (startup != null)
            {
                startup();
            }
            if (getter != null)
            {
                startValue = getter();
            }
            if (isSpeedBased && distance != null && duration > 0f)
            {
                duration = distance(startValue, endValue) / duration;
            }
        }

        internal override void Apply(float position, int loopIndex)
        {
            float eased = Eased(position, loopIndex);
            if (loopType == LoopType.Incremental)
            {
                eased += loopIndex;
            }
            setter(lerp(startValue, endValue, eased));
        }

        internal override void MakeFrom()
        {
            var from = endValue;
            endValue = getter();
            startValue = from;
            startupDone = true;
            setter(startValue);
        }

        public override Tweener ChangeValues(object newStartValue, object newEndValue, float newDuration = -1f)
        {
            // A value of the wrong type throws InvalidCastException here, where DOTween checks
            // both value types, logs an error and returns the tween unchanged.
            startValue = (T)newStartValue;
            endValue = (T)newEndValue;
            if (newDuration > 0f)
            {
                duration = newDuration;
            }
            startupDone = true;
            Rewind(false);
            return this;
        }
    }
}
