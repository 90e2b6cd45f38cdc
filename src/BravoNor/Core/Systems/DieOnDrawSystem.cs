/*
 * On each DrawCardEffect, checks the deck being drawn from. When the deck holds no more cards than
 * its minimum size, a DeathByDeckEffect is queued into the current group. The draw effect itself
 * is not cancelled here.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems
{
    public class DieOnDrawSystem : EffectSystem
    {
        [Inject]
        public EntityModel Entities { private get; set; }

        [Inject]
        public InstanceManager Instances { private get; set; }

        [Inject]
        public EffectCollection Effects { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<DrawCardEffect>(ProcessEffect);
        }

        public void ProcessEffect(DrawCardEffect effect)
        {
            Entity deck = Entities.GetEntityById(effect.DeckId);
            Deck deckData = deck.GetComponent<Deck>();
            OrderedCardPool cardPool = deck.GetComponent<OrderedCardPool>();

            if (!HasCardsInDeck(deckData, cardPool))
            {
                // The death effect is added to the current group, not to a later one.
                AddDeathByDeckEffect();
            }
        }

        void AddDeathByDeckEffect()
        {
            DeathByDeckEffect effect = Instances.Acquire<DeathByDeckEffect>();
            Effects.AddToCurrentGroup(effect);
        }

        bool HasCardsInDeck(Deck deck, OrderedCardPool pool)
        {
            // The comparison is strictly greater: with MinimumSize 2, three entries count as
            // having cards but two do not.
            return pool.Entries.Count > deck.MinimumSize;
        }
    }
}
