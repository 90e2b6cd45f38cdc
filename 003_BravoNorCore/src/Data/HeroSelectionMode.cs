namespace BravoNor.Core.Data
{
    /// <summary>
    /// Whether the player picks the hero for a node or the node fixes it.
    /// </summary>
    public enum HeroSelectionMode
    {
        PlayerChoice,
        FixedOnNode
    }
}
