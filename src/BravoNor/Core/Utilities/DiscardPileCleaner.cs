/*
 * Empties every discard pile in the model. For each entity with a DiscardPile component, it
 * destroys every card entity whose id the pile lists, then clears the pile's id list. The pile
 * query is built once per cleaner and reused on each call.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Utilities
{
    public class DiscardPileCleaner
    {
        [Inject]
        public EntityFinder Finder { private get; set; }

        [Inject]
        public EntityModel Model { private get; set; }

        [Inject]
        public EntityDestroyer Destroyer { private get; set; }

        private readonly EntityQuery DiscardPileQuery =
            new HasComponentQuery(typeof (DiscardPile));

        public virtual void DestroyEntitiesInDiscardPiles()
        {
            var entities = Finder.FindEntities(DiscardPileQuery);
            foreach (var entity in entities)
                DestroyEntitiesInDiscardPile(entity);
        }

        private void DestroyEntitiesInDiscardPile(Entity discardPileEntity)
        {
            var discardPile = discardPileEntity.GetComponent<DiscardPile>();
            foreach (var cardId in discardPile.CardIds)
                DestroyCard(cardId);
            // Cleared only after the loop, because changing the list inside the foreach would
            // break its enumerator; afterwards the pile holds no ids of destroyed entities.
            discardPile.CardIds.Clear();
        }

        private void DestroyCard(int cardId)
        {
            var entity = Model.GetEntityById(cardId);
            Destroyer.DestroyEntity(entity);
        }
    }
}
