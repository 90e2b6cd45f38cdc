using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches lanes where the player of the context's self (the self, or its owner) has no
    /// fighter.
    /// </summary>
    public class LaneWithoutFighterForPlayerQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var lane = entity.GetComponent<Lane>();
            if (lane == null)
            {
                return false;
            }
            int playerId = OpponentQuery.GetPlayerId(context.GetSelfEntity());
            return lane.GetNumFightersForPlayer(playerId) == 0;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
