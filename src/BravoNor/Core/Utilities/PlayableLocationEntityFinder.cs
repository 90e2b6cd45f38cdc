using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Finds the places a card can be played to: the lanes, in the order they were made, and the
    /// one-time effect zone.
    /// </summary>
    public class PlayableLocationEntityFinder
    {
        [Inject]
        public EntityModel Model { private get; set; }

        public virtual List<Entity> FindLaneEntities()
        {
            var lanes = new List<Entity>();
            foreach (var entity in Model.GetAllEntities())
            {
                if (entity.HasComponent<Lane>())
                {
                    lanes.Add(entity);
                }
            }
            return lanes;
        }

        public virtual List<Entity> FindLaneEntitiesInCombatOrder()
        {
            var lanes = FindLaneEntities();
            lanes.Sort((a, b) => a.GetComponent<Lane>().CombatOrderIndex.CompareTo(b.GetComponent<Lane>().CombatOrderIndex));
            return lanes;
        }

        /// <summary>
        /// The lane that fights just before the given one; null at the edge.
        /// </summary>
        public virtual Entity FindLeftLane(int combatOrderIndex)
        {
            return FindLaneAt(combatOrderIndex - 1);
        }

        /// <summary>
        /// The lane that fights just after the given one; null at the edge.
        /// </summary>
        public virtual Entity FindRightLane(int combatOrderIndex)
        {
            return FindLaneAt(combatOrderIndex + 1);
        }

        private Entity FindLaneAt(int combatOrderIndex)
        {
            foreach (var lane in FindLaneEntities())
            {
                if (lane.GetComponent<Lane>().CombatOrderIndex == combatOrderIndex)
                {
                    return lane;
                }
            }
            return null;
        }

        /// <summary>
        /// Null when the game has no one-time effect zone.
        /// </summary>
        public virtual Entity FindOneTimeEffectZoneEntity()
        {
            foreach (var entity in Model.GetAllEntities())
            {
                if (entity.HasComponent<OneTimeEffectZone>())
                {
                    return entity;
                }
            }
            return null;
        }
    }
}
