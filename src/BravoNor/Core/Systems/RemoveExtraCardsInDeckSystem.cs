/*
 * When the mulligan phase ends, destroys every card entity that a deck's ordered card pool has
 * created and resets each entry's entity id to -1. Only entities with both Deck and
 * OrderedCardPool components are visited, and the entries themselves stay in the pool, so a later
 * prepopulation can create their cards again.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems {
    public class RemoveExtraCardsInDeckSystem : EffectSystem {
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public EntityFinder Finder { private get; set; }
        [Inject]
        public EntityDestroyer Destroyer { private get; set; }

        private readonly EntityQuery DeckQuery = CreateDeckQuery();
        private static EntityQuery CreateDeckQuery() {
            var query = new CompositeAllQuery();
            query.AddQuery(new HasComponentQuery(typeof(Deck)));
            query.AddQuery(new HasComponentQuery(typeof(OrderedCardPool)));
            return query;
        }

        public void RegisterEffectHandlers(EffectRouter router) {
            router.RegisterForEffect<MulliganPhaseEndEffect>(ProcessEffect);
        }

        private void ProcessEffect(MulliganPhaseEndEffect effect) {
            var decks = Finder.FindEntities(DeckQuery);
            foreach (var deck in decks)
            {
                RemoveExtraCardsInDeck(deck);
            }
        }

        private void RemoveExtraCardsInDeck(Entity deckEntity) {
            var cardPool = deckEntity.GetComponent<OrderedCardPool>();
            foreach (var entry in cardPool.Entries)
            {
                TryDestroyCard(entry);
            }
        }

        private void TryDestroyCard(CardPoolEntry entry) {
            if (-1 != entry.EntityId)
            {
                var card = Model.GetEntityById(entry.EntityId);
                Destroyer.DestroyEntity(card);
                // Setting -1 marks the entry as empty, which skips it on a repeat run and lets a
                // later PrepopulateCardPoolEffect recreate it.
                entry.EntityId = -1;
            }
        }
    }
}
