namespace BravoNor.Engine.Queries
{

/// <summary>
/// Includes entities that are the game's "fighters", which are units and commanders.
/// </summary>
public sealed class FighterQuery : Query
{
}
}
