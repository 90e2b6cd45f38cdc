/*
 * Reads a player's deck setup back out of the entity model. It follows the player to its deck
 * entity and its superpower pool entity, then copies the guid of each OrderedCardPool entry, in
 * pool order, into a fresh DeckData. Deck entries go to the main deck list and superpower pool
 * entries to the superpower override list.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using strange.extensions.injector;

namespace BravoNor.Core.Utilities
{
    public class DeckDataFinder
    {
        [Inject]
        public EntityModel Model { private get; set; }

        public DeckData FindDeck(int playerId)
        {
            Entity player = Model.GetEntityById(playerId);
            var deckData = new DeckData();
            AddCardGuidsFromDeck(player, deckData);
            AddCardGuidsFromSuperpowerPool(player, deckData);
            return deckData;
        }

        private void AddCardGuidsFromDeck(Entity player, DeckData deckData)
        {
            Entity deck = PlayerUtils.GetDeckEntityFromPlayer(player, Model);
            AddCardGuidsToList(deck, deckData.MainDeckCardIds);
        }

        private void AddCardGuidsFromSuperpowerPool(Entity player, DeckData deckData)
        {
            Entity superpowerPool = PlayerUtils.GetSuperpowerPoolEntityFromPlayer(player, Model);
            AddCardGuidsToList(superpowerPool, deckData.SuperpowerOverrideCardIds);
        }

        /// <summary>
        /// Expects the entity to carry an OrderedCardPool component and reads the entries from it.
        /// </summary>
        private void AddCardGuidsToList(Entity orderedCardPoolEntity, ICollection<int> cardIdPool)
        {
            var component = orderedCardPoolEntity.GetComponent<OrderedCardPool>();
            AddCardGuidsToList(component, cardIdPool);
        }

        /// <summary>
        /// Guids are appended as they appear, duplicates included, after anything the list already
        /// holds.
        /// </summary>
        private void AddCardGuidsToList(OrderedCardPool cardPool, ICollection<int> cardGuidList)
        {
            for (int i = 0; i < cardPool.Entries.Count; i++)
            {
                CardPoolEntry entry = cardPool.Entries[i];
                cardGuidList.Add(entry.Guid);
            }
        }
    }
}
