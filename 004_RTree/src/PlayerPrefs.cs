namespace TorlaNex.Utilities
{
    /// <summary>
    /// The game's own preferences store, named by the KSPlayerPrefs alias of the submenus.
    /// </summary>
    public static class PlayerPrefs
    {
    }
}
