using UnityEngine;

/// <summary>
/// Colour constants and blends.
/// </summary>
public static class ColorUtil
{
    public static readonly Color clearWhite = new Color(1f, 1f, 1f, 0f);

    /// <summary>
    /// Blends through three colours: t = 0 gives a, 0.5 gives b, 1 gives c.
    /// </summary>
    public static Color ColorLerp3(Color a, Color b, Color c, float t)
    {
        t = Mathf.Clamp01(t);
        if (t < 0.5f)
        {
            return Color.Lerp(a, b, t * 2f);
        }
        return Color.Lerp(b, c, (t - 0.5f) * 2f);
    }
}
