/// <summary>
/// Unity property attribute with no data or arguments; it only marks a field.
/// </summary>
public class NavMaskAttribute : UnityEngine.PropertyAttribute
{
    public NavMaskAttribute()
    {
    }
}
