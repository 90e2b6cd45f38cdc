/*
 * Handles a played card of type Burst. It first copies the player's selected targets onto the
 * card's on-play targeted effect entities. It then moves the card from its hand into the one-time
 * effect zone and writes a history record. Cards of any other type are ignored here. Target setup
 * runs before the move, so the effect entities already hold their PrimaryTargets when the card
 * reaches the zone.
 */
using BravoNor.Engine;
using BravoNor.Core.Systems.Utilities;
using System.Collections.Generic;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems
{
    public class PlayOneTimeEffectSystem : EffectSystem
    {
        [Inject]
        public HandModifier HandModifier { private get; set; }
        [Inject]
        public EntityModel EntityModel { private get; set; }
        [Inject]
        public History History { private get; set; }
        [Inject]
        public OneTimeEffectZoneModifier OneTimeEffectZoneModifier { private get; set; }
        [Inject]
        public PlayableLocationEntityFinder PlayableLocationEntityFinder { private get; set; }
        [Inject]
        public EffectEntityUtils EffectEntityUtils { private get; set; }
        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<PlayCardEffect>(ProcessEffect);
        }

        public void ProcessEffect(PlayCardEffect effect)
        {
            // The type check is made on the card id; non-Burst plays return with no change.
            if (!CardTypeUtils.IsType<Burst>(effect.TargetId))
            {
                return;
            }

            SetupTargetsComponents(effect);
            PlayOneTimeEffect(effect);
        }

        private void PlayOneTimeEffect(PlayCardEffect playEffect)
        {
            var card = EntityModel.GetEntityById(playEffect.TargetId);
            // The hand id is found from the card's current place, so this lookup must run before
            // RemoveCard. The hand entity is kept so its id can go into the record.
            var handId = HandUtils.GetContainingHandId(card);
            var hand = EntityModel.GetEntityById(handId);
            HandModifier.RemoveCard(hand, card);

            var oneTimeEffectZone = PlayableLocationEntityFinder.FindOneTimeEffectZoneEntity();
            OneTimeEffectZoneModifier.AddCardToOneTimeEffectZone(card.Id, oneTimeEffectZone.Id);

            EmitPlayOneTimeEffectRecord(card.Id, hand.Id, playEffect.SelectedTargetIds);
        }
        
        private void SetupTargetsComponents(PlayCardEffect playEffect)
        {
            var card = EntityModel.GetEntityById(playEffect.TargetId);
            var effectEntitiesList = card.GetComponent<EffectEntities>();

            // A card with no EffectEntities component has nothing to target, so setup ends here.
            if (effectEntitiesList == null)
            {
                return;
            }

            foreach (var candidateEffectEntityId in effectEntitiesList.EntityIds)
            {
                // Only on-play targeted effect entities receive the selected targets; the other
                // effect entities are left untouched.
                if (EffectEntityUtils.IsOnPlayTargetedEffect(candidateEffectEntityId))
                {
                    var id = EntityModel.GetEntityById(candidateEffectEntityId);
                    // AddComponent puts a PrimaryTargets component on the effect entity, and the
                    // selected ids are then added to it.
                    var targetIds = id.AddComponent<PrimaryTargets>();
                    targetIds.AddTargets(playEffect.SelectedTargetIds);
                }
            }
        }

        private void EmitPlayOneTimeEffectRecord(int cardId, int handId, IEnumerable<int> targets)
        {
            var record = History.AddRecord<PlayOneTimeEffectRecord>();
            record.CardId = cardId;
            record.HandId = handId;
            // The selected target ids are appended to the record's TargetIds list.
            record.TargetIds.AddRange(targets);
        }
    }
}
