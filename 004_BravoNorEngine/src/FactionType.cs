namespace BravoNor.Engine
{
    /// <summary>
    /// All stands for both factions together.
    /// </summary>
    public enum FactionType
    {
        Plants,
        Zombies,
        All
    }
}
