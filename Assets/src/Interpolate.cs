using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Curve sampling.
/// </summary>
public static class Interpolate
{
    /// <summary>
    /// Samples a Catmull-Rom spline through points, slices samples per segment. An open curve
    /// ends on the last point; a looped one also runs from the last point back to the first.
    /// </summary>
    public static IEnumerable<Vector3> NewCatmullRom(Vector3[] points, int slices, bool loop)
    {
        int count = points.Length;
        if (count == 0)
        {
            yield break;
        }
        int segments = loop ? count : count - 1;
        for (int i = 0; i < segments; i++)
        {
            Vector3 p0 = points[Index(i - 1, count, loop)];
            Vector3 p1 = points[i];
            Vector3 p2 = points[Index(i + 1, count, loop)];
            Vector3 p3 = points[Index(i + 2, count, loop)];
            for (int s = 0; s < slices; s++)
            {
                yield return CatmullRom(p0, p1, p2, p3, (float)s / slices);
            }
        }
        yield return loop ? points[0] : points[count - 1];
    }

    static int Index(int i, int count, bool loop)
    {
        if (loop)
        {
            return ((i % count) + count) % count;
        }
        return Mathf.Clamp(i, 0, count - 1);
    }

    static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        float t2 = t * t;
        float t3 = t2 * t;
        return 0.5f * ((2f * p1)
            + (p2 - p0) * t
            + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2
            + (3f * p1 - p0 - 3f * p2 + p3) * t3);
    }
}
