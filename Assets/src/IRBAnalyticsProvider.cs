/// <summary>
/// A receiver of the game's analytics events; Game shuts it down when the application quits.
/// </summary>
public interface IRBAnalyticsProvider
{
    void Shutdown();
}
