// Stand-in for DOTween (DG.Tweening): the coroutine wait behind WaitForCompletion and WaitForStart.
using UnityEngine;

namespace DG.Tweening
{
    public class WaitForTween : CustomYieldInstruction
    {
        private readonly Tween tween;
        private readonly bool untilStart;

        internal WaitForTween(Tween tween, bool untilStart)
        {
            this.tween = tween;
            this.untilStart = untilStart;
        }

        public override bool keepWaiting
        {
            get { return tween.active && (untilStart ? !tween.startFired : !tween.isComplete); }
        }
    }
}
