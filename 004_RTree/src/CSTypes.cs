namespace Utilities
{
    /// <summary>
    /// C# type helpers, named by StateAnimator's CSTypes alias.
    /// </summary>
    public static class CSTypes
    {
    }
}
