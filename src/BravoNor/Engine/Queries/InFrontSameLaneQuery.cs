/*
 * Matches the entity at the front of the self's side in the entity's first lane, but only when the
 * self also fights in that lane.
 */
using BravoNor.Engine.Components;
namespace BravoNor.Engine.Queries
{

public sealed class InFrontSameLaneQuery : Query
{

    /// <summary>
    /// Matches the front fighter on the self's side of the self's lane.
    /// </summary>
    public override bool Matches(Entity entity, EntityQueryContext context)
    {
        var laneElement = entity.GetComponent<LaneElement>();
        if (laneElement == null || laneElement.LaneIds.Count <= 0)
        {
            return false;
        }
        // Only the first lane id is looked at, so an entity spanning several lanes is judged by
        // its first one.
        var laneEntity = context.Model.GetEntityById(laneElement.LaneIds[0]);
        var lane = laneEntity != null ? laneEntity.GetComponent<Lane>() : null;
        if (lane == null || !lane.ContainsFighter(context.SelfId))
        {
            return false;
        }
        // The player the lane records for the self decides whose front fighter the entity is
        // compared with.
        int playerId = lane.GetPlayerForFighter(context.SelfId);
        return entity.Id == lane.GetFrontFighterForPlayer(playerId);
    }
}
}
