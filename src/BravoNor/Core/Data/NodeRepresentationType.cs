namespace BravoNor.Core.Data
{
    /// <summary>
    /// What stands for a node on the map.
    /// </summary>
    public enum NodeRepresentationType
    {
        HERO
        , SPECIAL
    }
}
