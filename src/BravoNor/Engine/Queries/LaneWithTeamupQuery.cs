/*
 * Matches lanes where any single player has two or more fighters. It walks the fighter lists in
 * the Lane component's PlayerToFighterMap and stops at the first list with at least two entries.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    public class LaneWithTeamupQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            var lane = entity.GetComponent<Lane>();
            return lane != null && IsLaneWithTeamup(lane);
        }

        private static bool IsLaneWithTeamup(Lane lane)
        {
            foreach (List<int> fighterList in lane.PlayerToFighterMap.Values)
            {
                if (HasTeamup(fighterList))
                {
                    return true;
                }
            }
            return false;
        }

        private static bool HasTeamup(List<int> fighterList)
        {
            // For example, a lane holding one fighter for each of two players does not match, but
            // two fighters under the same player do.
            if (fighterList.Count >= 2)
            {
                return true;
            }
            return false;
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
