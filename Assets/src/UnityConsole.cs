/// <summary>
/// The Unity log console, named by StateAnimator's Debugger alias.
/// </summary>
public static class UnityConsole
{
}
