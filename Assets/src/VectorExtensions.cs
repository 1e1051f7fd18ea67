using System;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine;

/// <summary>
/// Extension methods on vectors, colours, bounds and numbers, and the conversions to and from
/// the serializable network forms.
/// </summary>
public static class VectorExtensions
{
    public static bool InRange(this Vector3 a, Vector3 b, float range)
    {
        return (a - b).sqrMagnitude <= range * range;
    }

    /// <summary>
    /// The largest component.
    /// </summary>
    public static float Max(this Vector3 v)
    {
        return Mathf.Max(v.x, Mathf.Max(v.y, v.z));
    }

    /// <summary>
    /// A copy with the given channels replaced.
    /// </summary>
    public static Color New(this Color c, float? r = null, float? g = null, float? b = null, float? a = null)
    {
        return new Color(r ?? c.r, g ?? c.g, b ?? c.b, a ?? c.a);
    }

    /// <summary>
    /// Draws the twelve edges of the box as debug lines.
    /// </summary>
    public static void Draw(this Bounds bounds, Color color, float duration)
    {
        var min = bounds.min;
        var max = bounds.max;
        var corners = new Vector3[8];
        for (int i = 0; i < 8; i++)
        {
            corners[i] = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
        }
        for (int i = 0; i < 8; i++)
        {
            for (int bit = 1; bit < 8; bit <<= 1)
            {
                if ((i & bit) == 0)
                {
                    Debug.DrawLine(corners[i], corners[i | bit], color, duration);
                }
            }
        }
    }

    public static bool Approx(this float a, float b, float tolerance)
    {
        return Math.Abs(a - b) <= tolerance;
    }

    /// <summary>
    /// Rounds each component to the given number of decimals.
    /// </summary>
    public static Vector3 ClampAccuracy(this Vector3 v, int decimals)
    {
        return new Vector3((float)Math.Round(v.x, decimals), (float)Math.Round(v.y, decimals), (float)Math.Round(v.z, decimals));
    }

    public static Vector3 ToVector3(this SerializedVector3 v)
    {
        return new Vector3(v.x, v.y, v.z);
    }

    public static Quaternion ToQuaternion(this SerializedQuaternion q)
    {
        return new Quaternion(q.x, q.y, q.z, q.w);
    }

    public static SerializedVector3 ToSerializedVector(this Vector3 v)
    {
        return new SerializedVector3(v.x, v.y, v.z);
    }

    public static SerializedQuaternion ToSerializedQuaternion(this Quaternion q)
    {
        return new SerializedQuaternion(q.x, q.y, q.z, q.w);
    }
}
