/// <summary>
/// Holds the game's analytics tracker, ready when the class is first used.
/// </summary>
public static class Analytics
{
    public static GoogleUniversalAnalytics gua = new GoogleUniversalAnalytics();
}
