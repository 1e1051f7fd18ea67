/*
 * On each enable, moves the object by offset in local space over duration, after delay, with
 * DOTween using curve as the ease. When resetPositionOnEnable is set, it first goes back to the
 * local position recorded in Awake. OnDisable kills a tween that is still running.
 */
using UnityEngine;
using DG.Tweening;

public class Mover : MonoBehaviour
{
    public Vector3 offset = Vector3.up;
    public float duration = 1f;
    public float delay;
    /// <summary>
    /// This default curve stays at 1, so an ease read from it puts the object at the full offset as
    /// soon as the tween starts.
    /// </summary>
    public AnimationCurve curve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
    public bool resetPositionOnEnable = true;

    private Vector3 originalPosition;

    private Tweener tweener;

    void Awake()
    {
        originalPosition = transform.localPosition;
    }

    void OnEnable()
    {
        if (resetPositionOnEnable)
        {
            transform.localPosition = originalPosition;
        }
        // Kills earlier tweens on this transform so that repeated enables don't stack moves.
        transform.DOKill();
        tweener = transform.DOLocalMove(transform.localPosition + offset, duration).SetDelay(delay).SetEase(curve);
        // Clears the reference when the tween ends, so OnDisable only kills a tween that is still
        // alive.
        tweener.OnKill(() => { tweener = null; });
    }

    void OnDisable()
    {
        if (tweener != null)
        {
            tweener.Kill();
        }
    }
}
