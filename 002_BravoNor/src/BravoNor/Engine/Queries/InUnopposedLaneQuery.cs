namespace BravoNor.Engine.Queries
{

/// <summary>
/// Marks cards in lanes with no adverse factions.
/// </summary>
public sealed class InUnopposedLaneQuery : Query
{
}
}
