namespace BravoNor.Engine.Queries
{

/// <summary>
/// Requests the entity that cast the current effect.
/// </summary>
public sealed class SourceQuery : Query
{
}
}
