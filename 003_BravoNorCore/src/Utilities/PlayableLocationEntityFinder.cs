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
