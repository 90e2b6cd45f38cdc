namespace BravoNor.Core.Data
{
    /// <summary>
    /// Where a tutorial pointer points.
    /// </summary>
    public enum PointerPositionType
    {
        Card
        , LaneSlot
    }
}
