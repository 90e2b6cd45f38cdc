/*
 * Matches fighters in the self entity's lane that belong to the same player as the self entity and
 * are not that player's front fighter. The lane is the first one in the entity's LaneElement. Its
 * Lane component then answers membership, the owning player and the front fighter.
 */
using System;

namespace BravoNor.Engine.Queries
{
    public class BehindSameLaneQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var laneElement = entity.GetComponent<Engine.Components.LaneElement>();
            if (laneElement == null || laneElement.LaneIds.Count <= 0) {
                return false;
            }
            // Only LaneIds[0] is looked at, so an entity that spans several lanes is judged by its
            // first lane alone.
            var laneEntity = context.Model.GetEntityById(laneElement.LaneIds[0]);
            if (laneEntity == null) {
                return false;
            }
            Engine.Components.Lane laneComponent = laneEntity.GetComponent<Engine.Components.Lane>();
            if (laneComponent == null) {
                return false;
            }
            // If the self entity is not in that lane, the entity does not match.
            if (laneComponent.ContainsFighter(context.SelfId)) {
                int playerId = laneComponent.GetPlayerForFighter(context.SelfId);
                int frontFighterId = laneComponent.GetFrontFighterForPlayer(playerId);
                return entity.Id != frontFighterId
                    && laneComponent.ContainsFighter(entity.Id)
                    && laneComponent.GetPlayerForFighter(entity.Id) == playerId;
            }
            return false;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
