/// <summary>
/// Tags a RoomConnector lists in its tags array.
/// </summary>
public static class RoomTags
{
    public const string DEFAULT = "default";
    public const string FLOWER = "flower";
}
