/// <summary>
/// Holds one static read-only string, AnonymousSecret, for client configuration.
/// </summary>
public static class HeroesNimbleClientConfig
{
    public static readonly string AnonymousSecret = "YOUR_ANONYMOUS_SECRET";
}
