/*
 * Creates a discard pile as a new entity in the given model, adding DiscardPile as its only
 * component.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    public static class DiscardPileUtils
    {
        /// <summary>
        /// A new, empty discard pile entity.
        /// </summary>
        public static Entity CreateDiscardPile(EntityModel model)
        {
            var discardPile = model.CreateEntity();
            discardPile.AddComponent<DiscardPile>();
            return discardPile;
        }
    }
}
