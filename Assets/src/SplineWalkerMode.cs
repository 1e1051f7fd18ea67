/// <summary>
/// The two modes, Once and Loop, of a spline walk.
/// </summary>
public enum SplineWalkerMode
{
    Once,
    Loop,
}
