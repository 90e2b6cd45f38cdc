namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Says which game facade the client reads the game through.
    /// </summary>
    public interface GameFacadeDecider
    {
        GameFacade GetGameFacade();
    }
}
