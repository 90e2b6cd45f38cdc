namespace BravoNor.Engine.Queries
{

/// <summary>
/// Marker query with no settings; what counts as targetable is decided wherever it is evaluated.
/// </summary>
public sealed class IsTargetableInFieldOfPlayQuery : Query
{
}
}
