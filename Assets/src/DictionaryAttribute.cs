/// <summary>
/// Unity property attribute with no data or arguments; it only marks a field.
/// </summary>
public class DictionaryAttribute : UnityEngine.PropertyAttribute
{
    public DictionaryAttribute()
    {
    }
}
