/*
 * Matches an entity only when it stands in at least one lane and none of its lanes holds an
 * opposing card, as judged by Lane.HasOpposingCardInLane.
 */
using BravoNor.Engine.Components;
namespace BravoNor.Engine.Queries
{

/// <summary>
/// Marks cards in lanes with no adverse factions.
/// </summary>
public sealed class InUnopposedLaneQuery : Query
{

    public override bool Matches(Entity entity, EntityQueryContext context)
    {
        var laneElement = entity.GetComponent<LaneElement>();
        // Without this check, an entity in no lane would skip the loop and match.
        if (laneElement == null || laneElement.LaneIds.Count == 0)
        {
            return false;
        }
        foreach (int laneId in laneElement.LaneIds)
        {
            var lane = context.GetEntity(laneId).GetComponent<Lane>();
            if (Lane.HasOpposingCardInLane(lane))
            {
                return false;
            }
        }
        return true;
    }
}
}
