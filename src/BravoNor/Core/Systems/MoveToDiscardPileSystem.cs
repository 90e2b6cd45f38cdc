/*
 * Moves a card that is in limbo into the discard pile named by a MoveToDiscardPileEffect; a card
 * not in limbo is left alone, so a repeated or stale effect does nothing.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Systems {
    public class MoveToDiscardPileSystem : EffectSystem {
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public DiscardPileModifier DiscardPileModifier { private get; set; }
        [Inject]
        public CardResetter CardResetter { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router) {
            router.RegisterForEffect<MoveToDiscardPileEffect>(ProcessEffect);
        }

        private void ProcessEffect(MoveToDiscardPileEffect effect) {
            var target = Model.GetEntityById(effect.TargetId);
            if (ShouldDiscard(target))
            {
                DiscardCard(effect, target);
            }
        }

        private void DiscardCard(MoveToDiscardPileEffect effect, Entity target) {
            // InLimbo is removed before the reset and the pile insertion, so a later effect for
            // the same card fails ShouldDiscard and does not add it a second time.
            target.RemoveComponent<InLimbo>();
            CardResetter.ResetWithoutRecord(target);
            DiscardPileModifier.AddCard(target.Id, effect.DiscardPileId);
        }

        private static bool ShouldDiscard(Entity target) {
            return target.HasComponent<InLimbo>();
        }
    }
}
