namespace BravoNor.Core.Data
{
    /// <summary>
    /// Whether a node fixes the hero or the player picks it.
    /// </summary>
    public enum HeroSelectionMode
    {
        FixedOnNode
        , ChosenByPlayer
    }
}
