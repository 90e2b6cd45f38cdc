/*
 * When the game starts, finds every entity with a Deck component. For each deck flagged
 * ShuffleAtStartOfGame, it queues a ShuffleCardPoolEffect aimed at that deck, which
 * ShuffleCardPoolSystem then carries out. Decks without the flag keep their order.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems
{
    public class ShuffleDecksAtStartOfGameSystem : EffectSystem
    {
        [Inject]
        public InstanceManager InstanceManager { private get; set; }
        [Inject]
        public EntityFinder EntityFinder { private get; set; }
        [Inject]
        public EffectCollection EffectCollection { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<StartGameEffect>(ProcessEffect);
        }

        public void ProcessEffect(StartGameEffect effect)
        {
            // The query is taken from the InstanceManager pool and handed back once all decks have
            // been scanned.
            var query = HasComponentQuery.GetInstance<Deck>(InstanceManager);
            var decks = EntityFinder.FindEntities(query);
            foreach (var deck in decks)
            {
                var deckComponent = deck.GetComponent<Deck>();
                // Decks not flagged for shuffling are skipped and get no effect.
                if (deckComponent.ShuffleAtStartOfGame == false)
                {
                    continue;
                }

                AddShuffleDeckEffect(deck);
            }

            InstanceManager.Return(query);
        }
        
        private void AddShuffleDeckEffect(Entity deckEntity)
        {
            var shuffleDeckEffect    = InstanceManager.Acquire<ShuffleCardPoolEffect>();
            shuffleDeckEffect.TargetId = deckEntity.Id;
            // Each shuffle is added as its own effect group, giving one group per deck.
            EffectCollection.AddGroup(shuffleDeckEffect);
        }
    }
}
