/// <summary>
/// Unity property attribute with one flag, enabledDuringRuntime, which stays false unless the
/// constructor is passed true.
/// </summary>
public class ReadOnlyAttribute : UnityEngine.PropertyAttribute
{
    public bool enabledDuringRuntime;
    public ReadOnlyAttribute()
    {
    }
    public ReadOnlyAttribute(bool enabledDuringRuntime)
    {
        this.enabledDuringRuntime = enabledDuringRuntime;
    }
}
