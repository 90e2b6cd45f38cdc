/*
 * Creates card entities for the first entries of an ordered card pool, up to the number the effect
 * asks for. Entries that already hold an entity are skipped, so repeating the effect only fills
 * gaps. Each new card gets a SuperpowerPoolElement or a DeckElement component, depending on
 * whether the pool entity is a superpower pool.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems {
    public class PrepopulateCardPoolSystem : EffectSystem {
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public CardEntityFactory CardFactory { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router) {
            router.RegisterForEffect<PrepopulateCardPoolEffect>(ProcessEffect);
        }

        private void ProcessEffect(PrepopulateCardPoolEffect effect) {
            var poolEntity = Model.GetEntityById(effect.TargetId);
            var cardPool = poolEntity.GetComponent<OrderedCardPool>();
            System.Type elementType = GetElementType(poolEntity);

            // Stops at the smaller of NumCardsToCreate and the entry count; for example, 5
            // requested with 3 entries visits indices 0 to 2, and a request of 0 or less creates
            // nothing.
            for (int numEntries = cardPool.Entries.Count, i = 0; i < effect.NumCardsToCreate && i < numEntries; i++)
            {
                CreateCardIfNotAlreadyCreated(cardPool.Entries[i], elementType);
            }
        }

        private void CreateCardIfNotAlreadyCreated(CardPoolEntry poolEntry, System.Type elementType) {
            if (-1 == poolEntry.EntityId)
            {
                CreateCard(poolEntry, elementType);
            }
        }

        private void CreateCard(CardPoolEntry poolEntry, System.Type elementType) {
            var cardEntity = CardFactory.CreateCardEntityWithDefaultOwner(poolEntry.Guid);
            cardEntity.AddComponent(elementType);
            poolEntry.EntityId = cardEntity.Id;
        }

        private System.Type GetElementType(Entity poolEntity) {

            if (poolEntity.HasComponent<SuperpowerPool>())
            {
                return typeof(SuperpowerPoolElement);
            }

            return typeof(DeckElement);
        }
    }
}
