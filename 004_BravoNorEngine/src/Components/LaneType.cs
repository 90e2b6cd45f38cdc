namespace BravoNor.Engine.Components
{
    /// <summary>
    /// None comes last, so the default value is Highground.
    /// </summary>
    public enum LaneType
    {
        Highground,
        Grass,
        Water,
        None
    }
}
