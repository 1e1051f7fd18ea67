/// <summary>
/// Settings shared with the game server.
/// </summary>
public static class Server
{
    /// <summary>
    /// Physics layers of the level geometry (Unity layer indices, see LayerMasks).
    /// </summary>
    public enum LayerType
    {
        ObstacleLayer = LayerMasks.NonWalkable,
        MapLayer = LayerMasks.Walls,
        WallLayer = LayerMasks.Walls
    }
}
