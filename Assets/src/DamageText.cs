/*
 * Shows a floating value at a world position. The value punches in scale, fades to a transparent
 * copy of its colour after displayTime, rises by verticalMoveDistance, and recycles its object
 * when the rise completes. The three tweens are created on first use with auto-kill off, so a
 * recycled instance retargets and restarts them on later SetText calls instead of building new
 * ones. Integers are turned into text through a shared string cache, which is pre-filled for -100
 * to 99 so repeated numbers reuse one string.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;

public class DamageText : CachedMonoBehaviour
{
    /// <summary>
    /// Shared by all instances, and it grows each time a value outside the pre-filled range is
    /// shown.
    /// </summary>
    private static Dictionary<int, string> cachedNumberToStrings;

    public TextMesh                 text;
    public LookAtTarget             lookAt;

    public Vector3                  punchScaleSize   = Vector3.one;
    public float                    punchScaleDuration = .25f;
    public float                    displayTime      = .5f;
    public float                    fadeTime         = .25f;
    public float                    verticalMoveDistance = 1f;

    private Tweener                 positionTweener;
    private Tweener                 scaleTweener;
    private Tweener                 colorTweener;

    static DamageText()
    {
        cachedNumberToStrings = new Dictionary<int, string>(Comparers.Int);

        for (int i = -100; i < 100; ++i)
        {
            cachedNumberToStrings.Add(i, i.ToString());
        }
    }

    private void OnEnable()
    {
        
    }

    private void OnDisable()
    {
        lookAt.enabled = false;
    }

    public void SetText(Vector3 position, string value, Color color)
    {
        mTransform.position = position;
        text.text           = value;
        text.color          = color;
        // Only this local copy gets zero alpha. It becomes the fade target, while the text itself
        // is shown at the full colour.
        color.a             = 0f;

        mTransform.SetAsLastSibling();
        mGameObject.SetActive(true);
        lookAt.enabled = true;

        if (scaleTweener == null)
            scaleTweener = mTransform.DOPunchScale(Vector3.one, punchScaleDuration, 10, 1f).SetAutoKill(false);
        else
            scaleTweener.Restart(true);

        if (colorTweener == null)
            colorTweener = DOTween.To(() => text.color, x => text.color = x, color, fadeTime).SetDelay(displayTime).SetAutoKill(false);
        else
        {
            // Fades from the text's current colour, which is the full colour set above, to the
            // transparent copy.
            colorTweener.ChangeValues(text.color, color);
            colorTweener.Restart(true);
        }

        if (positionTweener == null)
            positionTweener = mTransform.DOLocalMoveY(position.y + verticalMoveDistance , displayTime, false).SetDelay(punchScaleDuration).OnComplete(()=> Recycler.Recycle(mGameObject)).SetAutoKill(false);
        else
        {
            positionTweener.ChangeValues(position, position + Vector3.up * verticalMoveDistance);
            // Restart(true) includes the delay, so the rise again waits punchScaleDuration before
            // it starts.
            positionTweener.Restart(true);
        }
    }

    public void SetText(Vector3 position, int value, Color color)
    {
        if(!cachedNumberToStrings.ContainsKey(value))
            cachedNumberToStrings.Add(value,value.ToString());

        SetText(position, cachedNumberToStrings[value], color);
    }

    public void SetText(Vector3 position, object value, Color color)
    {
        if(value is string)
            SetText(position, (string)value, color);
        else if (value is int)
            SetText(position, (int)value, color);
        else
            SetText(position, value.ToString(), color);
    }
}
