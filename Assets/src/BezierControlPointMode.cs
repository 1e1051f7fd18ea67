/// <summary>
/// A mode stored per curve join by BezierSpline.SetControlPointMode; Free is its one value.
/// </summary>
public enum BezierControlPointMode
{
    Free,
}
