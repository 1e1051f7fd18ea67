/// <summary>
/// Unity tags the scripts compare against.
/// </summary>
public static class TagHash
{
    public const string PLAYER = "Player";
}
