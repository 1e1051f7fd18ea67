/// <summary>
/// Unity's built-in layers. Values are layer indices.
/// </summary>
public enum Layer
{
    Default = LayerMasks.Default,
    UI = LayerMasks.UI,
}
