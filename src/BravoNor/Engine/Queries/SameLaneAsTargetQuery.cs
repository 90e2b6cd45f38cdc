using BravoNor.Engine.Components;
namespace BravoNor.Engine.Queries
{

/// <summary>
/// Specific case scenario where "effects" target a specific entity in a lane, but
/// the query only looks at a lane. This query will extract the lane at cast-time and pass
/// along a <see cref="SameLaneQuery"/> downstream.
/// </summary>
public sealed class SameLaneAsTargetQuery : Query
{

    /// <summary>
    /// Matches the lanes the effect's target stands in.
    /// </summary>
    public override bool Matches(Entity entity, EntityQueryContext context)
    {
        var locations = InAdjacentLaneQuery.GetLocationIds(context.GetTargetEntity());
        return entity.HasComponent<Lane>() && locations != null && locations.Contains(entity.Id);
    }
}
}
