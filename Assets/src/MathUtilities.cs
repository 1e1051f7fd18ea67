using UnityEngine;

/// <summary>
/// Small vector and index helpers.
/// </summary>
public static class MathUtilities
{
    /// <summary>
    /// The angle from a to b in degrees (-180..180), positive when turning clockwise about axis.
    /// </summary>
    public static float AngleSigned(Vector3 a, Vector3 b, Vector3 axis)
    {
        return Mathf.Atan2(Vector3.Dot(axis, Vector3.Cross(a, b)), Vector3.Dot(a, b)) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Divides component by component.
    /// </summary>
    public static Vector3 DivideVector3(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    /// <summary>
    /// Whether point lies in the flat box that starts at origin and runs length along forward,
    /// width wide (heights are ignored).
    /// </summary>
    public static bool IsPointInLineVolume(Vector3 origin, Vector3 forward, Vector3 point, float width, float length)
    {
        var direction = new Vector3(forward.x, 0f, forward.z).normalized;
        var offset = new Vector3(point.x - origin.x, 0f, point.z - origin.z);
        var along = Vector3.Dot(offset, direction);
        if (along < 0f || along > length)
        {
            return false;
        }
        var across = (offset - direction * along).magnitude;
        return across <= width * 0.5f;
    }

    /// <summary>
    /// Wraps value into min..max by steps of range (range is normally max - min + 1).
    /// </summary>
    public static int Loop(int value, int min, int max, int range)
    {
        while (value < min)
        {
            value += range;
        }
        while (value > max)
        {
            value -= range;
        }
        return value;
    }

    /// <summary>
    /// The point of the segment lineStart..lineEnd nearest to point.
    /// </summary>
    public static Vector3 NearestPointStrict(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
    {
        var line = lineEnd - lineStart;
        var lengthSquared = Vector3.Dot(line, line);
        if (lengthSquared <= 0f)
        {
            return lineStart;
        }
        var t = Mathf.Clamp01(Vector3.Dot(point - lineStart, line) / lengthSquared);
        return lineStart + line * t;
    }
}
