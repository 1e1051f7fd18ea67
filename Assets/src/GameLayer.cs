/// <summary>
/// Unity layers by purpose. Values are layer indices (see LayerMasks).
/// </summary>
public enum GameLayer
{
    Modular = LayerMasks.Room,
}
