/// <summary>
/// Unity property attribute with no data or arguments; a drawer can recognise only that it is
/// present.
/// </summary>
public class AbilityDataAttribute : UnityEngine.PropertyAttribute
{
    public AbilityDataAttribute()
    {
    }
}
