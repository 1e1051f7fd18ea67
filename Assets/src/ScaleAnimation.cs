/*
 * Animates the transform's uniform scale by sampling curve over duration after an optional delay,
 * going from curve(0) to curve(1), or the other way when reverse is set, and multiplying by
 * scaleMultiplier. Play starts or restarts the PlayScale coroutine. wasPlaying and delayed let a
 * later Play, including the one OnEnable makes, continue from the current delta without repeating
 * the delay. onFinished fires once the end scale is set.
 */
using System;
using System.Collections;

using UnityEngine;

public class ScaleAnimation : CachedMonoBehaviour {

    public enum TriggerMode {
        OnEnable,
        OnAwake,
        Manual
    }

    public TriggerMode triggerMode;

    public float scaleMultiplier = 1;
    public float duration = 1f;
    public float delay = 0;

	public AnimationCurve curve;
    public bool reverse = false;

    public event Action onFinished;

    private float delta = 0;
    private bool delayed;
    private bool wasPlaying = false;
    private Coroutine playRoutine;

    void Awake() {
        if (triggerMode == TriggerMode.OnAwake) {
            Play();
        }
    }

    void OnEnable() {
        if (triggerMode == TriggerMode.OnEnable || wasPlaying) {
            Play();
        }
    }

    void OnDisable() {
        // Listeners are dropped on disable, so subscribers must register again before the next
        // Play.
        onFinished = null;
    }

    public void SetReverse(bool reverse) {
        this.reverse = reverse;
    }

    public void Play(bool reset = false) {
        if (reset) {
            onFinished = null;
            this.mTransform.localScale = scaleMultiplier * Vector3.one * curve.Evaluate(reverse ? 1 : 0);
            wasPlaying = false;
            delayed = false;
            delta = 0;
        }

        if (!enabled) {
            enabled = true;
        }

        // A fresh start waits the delay again; a resumed run skips it once the delay has elapsed.
        if (!wasPlaying) {
            delayed = false;
        }

        // Stops the running PlayScale so a repeated Play never runs two coroutines at once.
        if (playRoutine != null) {
            this.StopCoroutine(playRoutine);
        }
        playRoutine = this.StartCoroutine(PlayScale());
    }

    public void Reset() {
        if (playRoutine != null) {
            this.StopCoroutine(playRoutine);
            playRoutine = null;
        }
    }

    private IEnumerator PlayScale() {
        wasPlaying = true;
        if (!delayed) {
            this.mTransform.localScale = scaleMultiplier * Vector3.one * curve.Evaluate(reverse ? 1 : 0);
            yield return Yielders.Seconds(delay);
            delayed = true;
            delta = 0;
        }

        // With duration 1 and delta 0.25, the loop samples curve(0.25), or curve(0.75) when
        // reversed.
        while (delta < duration) {
            float f = (delta / duration);
            if (reverse) {
                f = 1f - f;
            }
            this.mTransform.localScale = scaleMultiplier * Vector3.one * curve.Evaluate(f);

            yield return null;
            delta += Time.deltaTime;
        }

        // Sets the exact end value, because the last frame's delta can stop short of duration.
        this.mTransform.localScale = curve.Evaluate(reverse ? 0 : 1) * scaleMultiplier * Vector3.one;

        if (onFinished != null) {
            onFinished();
        }

        wasPlaying = false;
        delayed = false;
    }
}
