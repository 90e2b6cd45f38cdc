namespace BravoNor.Identity
{
    /// <summary>
    /// Makes a fresh identifier for the player when the game runs in the editor, so that the next
    /// identity lookup treats it as a new player.
    /// </summary>
    public interface UnityEditorIdentityGenerator
    {
        void GenerateNewIdentifier();
    }
}
