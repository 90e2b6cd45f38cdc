namespace BravoNor.Engine
{
    /// <summary>
    /// All stands for both factions together; None is a faction not chosen yet.
    /// </summary>
    public enum FactionType
    {
        Plants,
        Zombies,
        All,
        None
    }
}
