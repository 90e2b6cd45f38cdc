namespace BravoNor.Engine.Queries
{

/// <summary>
/// Also the query that SameLaneAsTargetQuery hands downstream after fixing the lane at cast-time.
/// </summary>
public sealed class SameLaneQuery : Query
{
}
}
