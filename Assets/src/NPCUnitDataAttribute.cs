/// <summary>
/// Unity property attribute with no data or arguments; it only marks a field.
/// </summary>
public class NPCUnitDataAttribute : UnityEngine.PropertyAttribute
{
    public NPCUnitDataAttribute()
    {
    }
}
