/// <summary>
/// Positioning modes for a single source, several sources, or several directions, numbered 0 to 2.
/// </summary>
public enum MultiPositionType
{
    MultiPositionType_SingleSource = 0,
    MultiPositionType_MultiSources = 1,
    MultiPositionType_MultiDirections = 2
}
