using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

#pragma warning disable 1591, 0067
/// <summary>
/// Horizontal tick slider widget. Displayed as a set of images, the mValue of the slider is based on the
/// ratio between the number of displayed (enabled) ticks divided by the number of total ticks, as a number
/// between 0 and 1. Also supports tweening between mValue states.
/// </summary>
public class TickSlider : MonoBehaviour
{
    public UnityEngine.Color originalColor = UnityEngine.Color.white;            // The original color of the ticks (should match all)
    public Image[] ticks;                               // Array of images to use as ticks

    public float value
    {
        get
        {
            return mValue;
        }
        set
        {
            mValue = Mathf.Clamp01(value);
            // Example: 5 ticks at value 0.5 gives 2.5, so ticks 0 and 1 are fully shown, tick 2 is
            // at alpha 0.5, and ticks 3 and 4 are hidden.
            float numTicksToEnable = ((float)ticks.Length) * mValue;
            for (int i = 0; i < ticks.Length; ++i)
            {
                Color tickColor = ticks[i].color;
                if (i < Mathf.FloorToInt(numTicksToEnable))
                {
                    tickColor.a = 1.0f;
                    ticks[i].enabled = true;
                }
                else if (i >= Mathf.CeilToInt(numTicksToEnable))
                {
                    tickColor.a = 0f;
                    ticks[i].enabled = false;
                }
                else
                {
                    // Only the single partial tick reaches this branch, and its alpha is the
                    // fractional part of numTicksToEnable.
                    tickColor.a = (numTicksToEnable - (float)(i));
                    ticks[i].enabled = true;
                }
                ticks[i].color = tickColor;
            }
            // Fires on every assignment, including each step of AnimateValue, even when the value
            // has not changed.
            if (onValueChanged != null)
                onValueChanged.Invoke(mValue);
        }
    }

    public UnityEvent<float> onValueChanged;

    private float mValue;

    // Use this for initialization
    void Awake()
    {
        // With an empty ticks array the inspector color is kept.
        if (ticks.Length > 0)
            originalColor = ticks[0].color;
    }

    /// <summary>
    /// Animates value of slider with a duration and ease type.
    /// </summary>
    /// <param name="target">Target value of the slider</param>
    /// <param name="duration">Time for animation to complete</param>
    /// <param name="easeType">Ease type for animation</param>
    public void AnimateValue(float target, float duration = 1f, Ease easeType = Ease.OutQuad)
    {
        // Tweens are tagged with this component as id, so a new animation cancels the previous one
        // without completing it.
        DOTween.Kill(this, false);
        DOTween.To(() => this.value, x => value = x, target, duration).SetId(this).SetEase(easeType);
    }

    /// <summary>
    /// Sets color of slider between a min and max value.
    /// </summary>
    public void SetColor(float min, float max, Color color)
    {
        // Both ends are inclusive in tick units; with 10 ticks, a range of 0.2 to 0.5 colors ticks
        // 2 through 5. Alpha is kept, so hidden ticks stay hidden.
        float numTicksToColorMin = ((float)ticks.Length) * min;
        float numTicksToColorMax = ((float)ticks.Length) * max;

        for (int i = 0; i < ticks.Length; ++i)
        {
            Color tickColor = ticks[i].color;
            if (i <= Mathf.FloorToInt(numTicksToColorMax) && i >= Mathf.CeilToInt(numTicksToColorMin))
            {
                tickColor.r = color.r;
                tickColor.g = color.g;
                tickColor.b = color.b;
                ticks[i].color = tickColor;
            }
        }
    }
}
#pragma warning restore 1591, 0067
