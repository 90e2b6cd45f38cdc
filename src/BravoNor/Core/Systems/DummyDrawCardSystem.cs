/*
 * For every DrawCardEffect, creates a placeholder card from DummyCardFactory, adds it to the hand
 * named by the effect and records the draw in History. No deck or hand-size check is made here.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
    public class DummyDrawCardSystem : EffectSystem
    {
        [Inject]
        public EntityModel Entities { private get; set; }

        [Inject]
        public HandModifier HandModifier { private get; set; }

        [Inject]
        public History History { private get; set; }

        [Inject]
        public DummyCardFactory DummyCardFactory { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<DrawCardEffect>(ProcessEffect);
        }

        public void ProcessEffect(DrawCardEffect effect)
        {
            Entity card = DummyCardFactory.CreateDummyCard();
            Entity hand = Entities.GetEntityById(effect.HandId);
            HandModifier.AddCard(hand, card);
            RecordCardWasDrawn(card, effect);
        }

        void RecordCardWasDrawn(Entity card, DrawCardEffect effect)
        {
            // The id is put on the effect before the record is filled from that effect.
            effect.DrawnCardId = card.Id;
            History.AddRecord<DrawCardRecord>().SetDataFromEffect(effect);
        }
    }
}
