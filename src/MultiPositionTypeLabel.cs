/// <summary>
/// Labels numbered 0 to 2 for the simple, large and multi-position modes.
/// </summary>
public enum MultiPositionTypeLabel
{
    Simple_Mode = 0,
    Large_Mode = 1,
    MultiPosition_Mode = 2
}
