using BravoNor.Engine.Components;
namespace BravoNor.Engine.Queries
{

/// <summary>
/// A marker query separate from SameLaneQuery; it has no settings of its own.
/// </summary>
public sealed class InSameLaneQuery : Query
{

    /// <summary>
    /// Matches entities standing in any lane the self stands in.
    /// </summary>
    public override bool Matches(Entity entity, EntityQueryContext context)
    {
        var laneElement = entity.GetComponent<LaneElement>();
        var locations = InAdjacentLaneQuery.GetLocationIds(context.GetSelfEntity());
        return laneElement != null && InAdjacentLaneQuery.HasLocations(locations) && laneElement.IsInAnyLocation(locations);
    }
}
}
