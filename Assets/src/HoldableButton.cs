/*
 * Extends the UI Button to tell a short press from a long one. Pressing records the real time and
 * starts a coroutine that checks the elapsed time each frame; once holdTime passes, it clears
 * currentHoldLoop and fires onHoldComplete. Releasing while currentHoldLoop is still set stops
 * that coroutine and fires onNormalUp instead.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class HoldableButton : Button
{

    [Tooltip("If the button is being held for this amount of time, the onHoldComplete event will be fired, if the button is released at or over this amount of time")]
    public float holdTime = 0.5f;

    public UnityEvent onHoldComplete = new UnityEvent();
    public UnityEvent onNormalUp = new UnityEvent();

    private Coroutine currentHoldLoop;
    private float lastDownTime;

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);

        lastDownTime = Time.realtimeSinceStartup;
        currentHoldLoop = StartCoroutine(HoldTimeCheckLoop());
    }

    public override void OnPointerUp(PointerEventData eventData)
    {

        // A null handle here means the hold already completed, so a release after holdTime fires
        // nothing more.
        if(currentHoldLoop != null)
        {
            onNormalUp.Invoke();
            StopCoroutine(currentHoldLoop);
            currentHoldLoop = null;
        }

        base.OnPointerUp(eventData);
    }

    IEnumerator HoldTimeCheckLoop()
    {
        float diff = 0;

        do
        {
            // The time is sampled before the yield, so the loop ends one frame after diff reaches
            // holdTime.
            diff = Time.realtimeSinceStartup - lastDownTime;
            yield return null;
        }
        while (diff < this.holdTime);

        currentHoldLoop = null;
        onHoldComplete.Invoke();
    }
}
