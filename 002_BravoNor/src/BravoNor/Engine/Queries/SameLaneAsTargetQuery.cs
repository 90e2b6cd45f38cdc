namespace BravoNor.Engine.Queries
{

/// <summary>
/// Specific case scenario where "effects" target a specific entity in a lane, but
/// the query only looks at a lane. This query will extract the lane at cast-time and pass
/// along a <see cref="SameLaneQuery"/> downstream.
/// </summary>
public sealed class SameLaneAsTargetQuery : Query
{
}
}
