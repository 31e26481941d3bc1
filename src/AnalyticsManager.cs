/// <summary>
/// Static analytics entry points, Init and trackInstall, called without an instance.
/// </summary>
public static class AnalyticsManager {
    public static void Init()    
    {

    }

    public static void trackInstall()
    {
    }
}
