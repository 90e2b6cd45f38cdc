namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// How a game ended, from the point of view of the player it describes.
    /// </summary>
    public enum GameOverState
    {
        None,
        Loss,
        Concession
    }
}
