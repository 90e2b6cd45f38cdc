namespace BravoNor.Core.Data
{
    /// <summary>
    /// How a node is drawn on the progression map.
    /// </summary>
    public enum NodeRepresentationType
    {
        HERO,
        SPECIAL
    }
}
