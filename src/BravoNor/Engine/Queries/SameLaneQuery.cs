using BravoNor.Engine.Components;
namespace BravoNor.Engine.Queries
{

/// <summary>
/// Also the query that SameLaneAsTargetQuery hands downstream after fixing the lane at cast-time.
/// </summary>
public sealed class SameLaneQuery : Query
{

    /// <summary>
    /// Matches the lanes the self stands in.
    /// </summary>
    public override bool Matches(Entity entity, EntityQueryContext context)
    {
        var locations = InAdjacentLaneQuery.GetLocationIds(context.GetSelfEntity());
        return entity.HasComponent<Lane>() && locations != null && locations.Contains(entity.Id);
    }
}
}
