namespace BravoNor.Engine.Components
{
    /// <summary>
    /// Highground comes first, so the default value is Highground.
    /// </summary>
    public enum LaneType
    {
        Highground,
        Grass,
        Water,
        None,
        OneTimeEffectArea
    }
}
