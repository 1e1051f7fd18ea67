public enum BezierControlPointMode
{
    Free,
}
