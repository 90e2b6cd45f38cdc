/*
 * Shuffles the ordered card pool of the entity named by a ShuffleCardPoolEffect, passing the work
 * to OrderedCardPoolUtils.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems
{
    public class ShuffleCardPoolSystem : EffectSystem
    {
        [Inject]
        public OrderedCardPoolUtils OrderedCardPoolUtils { private get; set; }
        
        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<ShuffleCardPoolEffect>(ProcessEffect);
        }

        public void ProcessEffect(ShuffleCardPoolEffect effect)
        {
            // The effect's target id is the deck entity whose pool is shuffled.
            var deckId = effect.TargetId;
            OrderedCardPoolUtils.ShuffleCardPool(deckId);
        }
    }
}
