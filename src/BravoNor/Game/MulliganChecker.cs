/*
 * Says whether a player may still mulligan by checking if that player's entity is among the player
 * entities that carry a Mulligan component.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Game
{
    public class MulliganChecker
    {
        [Inject]
        public PlayerEntityFinder PlayerEntityFinder { private get; set; }

        public virtual bool CanPlayerMulligan(int playerId)
        {
            List<Entity> playerEntities = PlayerEntityFinder.FindPlayerEntitiesWithComponent(typeof(Mulligan));
            int count = playerEntities.Count;

            // A linear scan by entity id; an empty list or no match gives false.
            for (int index = 0; index < count; ++index)
            {
                if (playerEntities[index].Id == playerId)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
