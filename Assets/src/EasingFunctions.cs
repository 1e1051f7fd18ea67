using System;
using UnityEngine;

/// <summary>
/// Turns curves into easing functions of (start, end, t).
/// </summary>
public static class EasingFunctions
{
    /// <summary>
    /// The value between start and end at the curve's height for t.
    /// </summary>
    public static Func<float, float, float, float> GetEasingFunction(AnimationCurve curve)
    {
        return (start, end, t) => start + (end - start) * curve.Evaluate(t);
    }
}
