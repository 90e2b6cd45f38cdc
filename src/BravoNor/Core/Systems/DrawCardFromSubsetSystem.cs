/*
 * Handles DrawCardFromSubsetEffect by creating a new card entity, chosen by a subset query, and
 * putting it into the target hand. The effect is cancelled when the hand is already at its maximum
 * or when the finder returns -1 for no match. A successful draw tags the card with the GUID of the
 * card behind the effect's source, stores the drawn id on the effect and adds a DrawCardRecord to
 * History.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
    public class DrawCardFromSubsetSystem : EffectSystem
    {
        [Inject]
        public CardEntityFactory CardFactory { private get; set; }

        [Inject]
        public EntityModel Model { private get; set; }

        [Inject]
        public HandModifier HandModifier { private get; set; }

        [Inject]
        public History History { private get; set; }

        [Inject]
        public CardFromSubsetFinder CardFromSubsetFinder { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<DrawCardFromSubsetEffect>(ProcessEffect);
        }

        void ProcessEffect(DrawCardFromSubsetEffect effect)
        {
            Entity handEntity = Model.GetEntityById(effect.HandId);
            Hand hand = handEntity.GetComponent<Hand>();

            // A full hand cancels before the finder runs, so no card entity is created.
            if (hand.ContainsLessThanMaximum())
            {
                DrawCard(effect, handEntity);
            }
            else
            {
                effect.Cancel();
            }
        }

        Entity CreateCard(DrawCardFromSubsetEffect effect)
        {
            int cardId = CardFromSubsetFinder.FindCard(effect.SubsetQuery, effect);

            // -1 means no card matched the subset query.
            if (cardId != -1)
            {
                return CardFactory.CreateCardEntityWithDefaultOwner(cardId);
            }

            return null;
        }

        void DrawCard(DrawCardFromSubsetEffect effect, Entity handEntity)
        {
            Entity cardEntity = CreateCard(effect);

            if (cardEntity != null)
            {
                AddCardToHand(effect, handEntity, cardEntity);
            }
            else
            {
                effect.Cancel();
            }
        }

        void AddCardToHand(DrawCardFromSubsetEffect effect, Entity handEntity, Entity cardEntity)
        {
            // The source is resolved through the effect entity: its source id is looked up, and
            // that entity's card GUID is stored in the new card's CreationSource.
            TrackCreationSource(effect, cardEntity);

            HandModifier.AddCard(handEntity, cardEntity);
            // The drawn id is stored on the effect so later handlers of the same effect can find
            // the card.
            effect.DrawnCardId = cardEntity.Id;
            RecordCardWasDrawn(effect, cardEntity);
        }

        void TrackCreationSource(Effect effect, Entity cardEntity)
        {
            int sourceEntityId = global::BravoNor.Engine.Components.EffectEntity.GetSource(Model.GetEntityById(effect.EffectEntityId));
            Entity sourceEntity = Model.GetEntityById(sourceEntityId);
            cardEntity.AddComponent<CreationSource>().SourceGuid = global::BravoNor.Engine.Components.Card.GetGuid(sourceEntity);
        }

        void RecordCardWasDrawn(DrawCardFromSubsetEffect effect, Entity cardEntity)
        {
            DrawCardRecord record = History.AddRecord<DrawCardRecord>();
            record.Card = CardIdData.CreateFromEntity(cardEntity);
            record.HandId = effect.HandId;
            // The remaining ids on the record are filled from the effect.
            record.SetDefaultIdsFromEffect(effect);
        }
    }
}
