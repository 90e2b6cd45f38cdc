namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Where a game stands, from before its start to its end or failure.
    /// </summary>
    public enum GameState
    {
        NotStarted,
        Playing,
        GameOver,
        Error,
        Failed,
        Reconnected,
        Disposing,
        Mulligan
    }
}
