/*
 * Gives a new card an Owner component, choosing the first player of the Plants faction if the card
 * has a Plants component and the first Zombies player otherwise.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;
using System;


namespace BravoNor.Core.Systems.Utilities
{
    public class DefaultOwnerAssigner
    {
        [Inject]
        public PlayerEntityFinder PlayerEntityFinder { private get; set; }

        public virtual void AssignDefaultOwner(Entity card)
        {
            // A null card is ignored and gets no owner.
            if (card != null)
            {
                var playerId = GetPlayerIdForNewCard(card);
                var ownerComp = card.AddComponent<Owner>();
                ownerComp.OwnerId = playerId;
            }
        }

        int GetPlayerIdForNewCard(Entity cardEntity)
        {
            // Any card without a Plants component, including one with no faction at all, is
            // treated as Zombies.
            Type factionType = cardEntity.HasComponent<Plants>() ? typeof(Plants) : typeof(Zombies);
            return PlayerEntityFinder.FindFirstPlayerOfFaction(factionType);
        }
    }
}
