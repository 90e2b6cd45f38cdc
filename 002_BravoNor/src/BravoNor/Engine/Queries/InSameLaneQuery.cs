namespace BravoNor.Engine.Queries
{

/// <summary>
/// A marker query separate from SameLaneQuery; it has no settings of its own.
/// </summary>
public sealed class InSameLaneQuery : Query
{
}
}
