/*
 * Extends ScrollRect with a switch that blocks all drag and scroll input, and with three events
 * that carry the normalized position: when a drag begins, when movement slows to a stop, and when
 * an anchor tween completes. Starting a drag kills any running anchor tween. While scrolling is
 * disabled, LateUpdate skips the base update and only keeps the scrollbars at the content
 * position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

[RequireComponent(typeof(RectTransform))]
[ExecuteInEditMode]
public class StickyScrollRect : ScrollRect {

    public bool scrollingEnabled = true;

    /// <summary>
    /// Set while the content moves fast, so onScrollEnd fires once per stop and not on every still
    /// frame.
    /// </summary>
    private bool trigger;
    private Tweener anchorTweener;
    [SerializeField]
    public ScrollRectEvent onScrollEnd { get; set; }
    [SerializeField]
    public ScrollRectEvent onScrollAnchor { get; set; }
    [SerializeField]
    public ScrollRectEvent onScrollBegin { get; set; }

    /// <summary>
    /// Any event left null is created here, so listeners can be added from code after Awake.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        if (onScrollEnd == null)
            onScrollEnd = new ScrollRectEvent();

        if (onScrollAnchor == null)
            onScrollAnchor = new ScrollRectEvent();

        if (onScrollBegin == null)
            onScrollBegin = new ScrollRectEvent();
    }

    public override void OnInitializePotentialDrag(PointerEventData eventData)
    {
        if (scrollingEnabled)
            base.OnInitializePotentialDrag(eventData);
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (scrollingEnabled)
        {
            // Keeps the tween and the pointer from both moving the content; the tween's OnKill
            // also clears anchorTweener.
            if (anchorTweener != null)
                anchorTweener.Kill();

            base.OnBeginDrag(eventData);

            if (onScrollBegin != null)
                onScrollBegin.Invoke(normalizedPosition);

            // Runs after the base drag start and clears any inertia left from an earlier fling.
            StopMovement();
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (scrollingEnabled)
            base.OnEndDrag(eventData);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (scrollingEnabled)
            base.OnDrag(eventData);
    }

    public override void OnScroll(PointerEventData data)
    {
        if (scrollingEnabled)
        {
            GLog.Log("OnScroll");
            base.OnScroll(data);
        }
    }

    protected override void LateUpdate()
    {
        if (scrollingEnabled)
        {
            base.LateUpdate();
            // A squared speed below 2 means under about 1.41 units per second.
            if (velocity.sqrMagnitude < 2f)
            {
                if (trigger)
                {
                    trigger = false;

                    if (onScrollEnd != null)
                        onScrollEnd.Invoke(normalizedPosition);
                }
            }
            else
            {
                trigger = true;
            }
        }
        else
        {
			// The base LateUpdate does not run in this branch, so the scrollbars are synced here.
			if (horizontalScrollbar != null)
				horizontalScrollbar.value = horizontalNormalizedPosition;
			if (verticalScrollbar != null)
				verticalScrollbar.value = verticalNormalizedPosition;
        }
    }

    public void SetAnchor(Vector2 anchor)
    {
        SetContentAnchoredPosition(anchor);
    }

    public Tweener TweenAnchor(Vector2 current, Vector2 target, float duration = 1f, float delay = 0f)
    {
        if (anchorTweener != null)
            anchorTweener.Kill();

        // SetSpeedBased makes the 10 a speed and not a duration, so a 50-unit move takes 5
        // seconds.
        anchorTweener = DOTween.To(Setter, current.x, target.x, 10f).SetSpeedBased(true).SetDelay(delay).SetEase(Ease.InOutQuad)
            .OnComplete(() => {
                if(onScrollAnchor != null)
                    onScrollAnchor.Invoke(normalizedPosition);
            })
            .OnKill(()=> { anchorTweener = null; });
        return anchorTweener;
    }

    private void Setter(float value)
    {
        // Only the horizontal anchored position is tweened; the vertical one is set to 0.
        SetContentAnchoredPosition(new Vector2(value, 0f));
    }
}
