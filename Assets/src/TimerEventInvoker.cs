/*
 * Raises OnTimerTick every tickRate seconds while enabled. When timerDuration is positive, it
 * disables itself and raises OnTimerComplete that many seconds after each enable.
 */
using UnityEngine;
using UnityEngine.Events;

public class TimerEventInvoker : MonoBehaviour
{
    public UnityEvent OnTimerTick;
    public UnityEvent OnTimerComplete;
    public float tickRate = 1f;
    [Tooltip("-1 = Unlimited")]
    public float timerDuration = -1f;

    /// <summary>
    /// Incremented on each enable that has a duration, so a completion scheduled by an earlier
    /// enable sees a newer generation and does nothing.
    /// </summary>
    private int timerGeneration;

    private void OnEnable()
    {
        // The first tick comes one tickRate after enabling; OnDisable cancels the repeats.
        if(tickRate > 0f)
            InvokeRepeating("TickTimer", tickRate, tickRate);

        if(timerDuration > 0f)
        {
            // The delayed call is not cancelled on disable, so it checks enabled and its generation before firing.
            int generation = ++timerGeneration;
            ThreadedDelegate.ExecuteDelayed(timerDuration, () =>
            {
                if (!this.enabled || generation != timerGeneration)
                    return;

                this.enabled = false;
                OnTimerComplete.Invoke();
            });
        }
    }

    private void OnDisable()
    {
        CancelInvoke("TickTimer");
    }

    private void TickTimer()
    {
        OnTimerTick.Invoke();
    }
}
