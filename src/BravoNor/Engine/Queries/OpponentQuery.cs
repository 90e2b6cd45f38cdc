using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches the players other than SourcePlayerId. When SourcePlayerId is not set, the player
    /// is the owner of the context's self (or the self, when it is a player).
    /// </summary>
    public class OpponentQuery : EntityQuery, Poolable, DeepCopyable
    {
        public int SourcePlayerId = VirtualEntityIds.INVALID_ID;

        public bool Matches(Entity entity, EntityQueryContext context)
        {
            if (!entity.HasComponent<Player>())
            {
                return false;
            }
            int playerId = SourcePlayerId != VirtualEntityIds.INVALID_ID ? SourcePlayerId : GetPlayerId(context.GetSelfEntity());
            return playerId != VirtualEntityIds.INVALID_ID && entity.Id != playerId;
        }

        /// <summary>
        /// The entity itself when it is a player, else its owner; INVALID_ID when it has neither.
        /// </summary>
        public static int GetPlayerId(Entity entity)
        {
            if (entity == null)
            {
                return VirtualEntityIds.INVALID_ID;
            }
            if (entity.HasComponent<Player>())
            {
                return entity.Id;
            }
            var owner = entity.GetComponent<Owner>();
            return owner != null ? owner.OwnerId : VirtualEntityIds.INVALID_ID;
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            SourcePlayerId = VirtualEntityIds.INVALID_ID;
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            SourcePlayerId = ((OpponentQuery)source).SourcePlayerId;
        }
    }
}
