/*
 * Clamps a 2D point onto a rectangle, returning the nearest point on or inside it.
 */
using UnityEngine;

public static class RectUtility
{
    /// <summary>
    /// Each axis is clamped independently. For example, (5,1) against a 0..2 square gives (2,1),
    /// and an inside point is returned unchanged.
    /// </summary>
    public static Vector2 ClosestPointOnRect(this Rect rect, Vector2 point)
    {
        if (point.x > rect.xMax)
        {
            point.x = rect.xMax;
        }
        else if (point.x < rect.xMin)
        {
            point.x = rect.xMin;
        }

        if (point.y > rect.yMax)
        {
            point.y = rect.yMax;
        }
        else if (point.y < rect.yMin)
        {
            point.y = rect.yMin;
        }

        return point;
    }
}
