using System;
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Finds the player entities of the game model (those with a Player component), in model order.
    /// </summary>
    public class PlayerEntityFinder
    {
        [Inject]
        public EntityModel Model { private get; set; }

        public virtual List<Entity> FindPlayerEntities()
        {
            var players = new List<Entity>();
            foreach (var entity in Model.GetAllEntities())
            {
                if (entity.HasComponent<Player>())
                {
                    players.Add(entity);
                }
            }
            return players;
        }

        public virtual List<Entity> FindPlayerEntitiesWithComponent(Type componentType)
        {
            return FindPlayerEntities().FindAll(player => player.HasComponent(componentType));
        }

        public virtual List<Entity> FindPlayerEntitiesOfFaction(FactionType faction)
        {
            return FindPlayerEntities().FindAll(player => FactionUtils.GetFactionType(player) == faction);
        }

        /// <summary>
        /// The first player with the faction's component (Plants or Zombies), or null.
        /// </summary>
        public virtual Entity FindFirstPlayerEntityOfFaction(Type factionComponentType)
        {
            return FindPlayerEntitiesWithComponent(factionComponentType).Find(player => true);
        }

        /// <summary>
        /// The id of the first player with the faction's component, or -1.
        /// </summary>
        public virtual int FindFirstPlayerOfFaction(Type factionComponentType)
        {
            var player = FindFirstPlayerEntityOfFaction(factionComponentType);
            return player == null ? EntityUtils.UNINITIALIZED_ENTITY_ID : player.Id;
        }

        /// <summary>
        /// The id of the first player not of the given faction, or -1.
        /// </summary>
        public virtual int GetOpponentId(FactionType faction)
        {
            var opponent = FindPlayerEntities().Find(player => FactionUtils.GetFactionType(player) != faction);
            return opponent == null ? EntityUtils.UNINITIALIZED_ENTITY_ID : opponent.Id;
        }
    }
}
