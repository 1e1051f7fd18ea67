/*
 * Keeps a coroutine waiting until duration seconds of unscaled time have passed since
 * construction, so a slowed or paused time scale does not stretch the wait.
 */
using UnityEngine;

public class WaitForSecondsUnscaled : CustomYieldInstruction
{
    float startTime;
    float duration;

    public WaitForSecondsUnscaled(float duration)
    {
        this.duration = duration;
        this.startTime = Time.unscaledTime;
    }

    public override bool keepWaiting{
        get { return Time.unscaledTime - startTime < duration; }
    }
}
