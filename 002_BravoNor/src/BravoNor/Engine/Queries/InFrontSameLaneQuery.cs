namespace BravoNor.Engine.Queries
{

/// <summary>
/// Marker query with no settings; "front" is resolved by whatever evaluates it.
/// </summary>
public sealed class InFrontSameLaneQuery : Query
{
}
}
