/// <summary>
/// Unity property attribute that holds a display name, which only the constructor sets.
/// </summary>
public class DisplayNameAttribute : UnityEngine.PropertyAttribute
{
    public DisplayNameAttribute(string displayName)
    {
        this.displayName = displayName;
    }

    public string displayName
    {
        get;
        private set;
    }
}
