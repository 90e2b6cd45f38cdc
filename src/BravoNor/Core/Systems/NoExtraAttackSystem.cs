/*
 * Cancels an extra attack in a lane when the effect's target has the NoExtraAttacks grantable
 * ability, and writes a history record naming the target and the source of that ability.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;

namespace BravoNor.Core.Systems {
    public class NoExtraAttackSystem : EffectSystem {
        [Inject]
        public EntityModel EntityModel { private get; set; }

        [Inject]
        public History History { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router) {
            router.RegisterForEffect<ExtraAttackInLaneEffect>(ProcessEffect);
        }

        private void ProcessEffect(Effect effect) {
            var target = EntityModel.GetEntityById(effect.TargetId);

            if (EntityUtils.HasGrantableAbility<NoExtraAttacks>(target))
            {
                CancelExtraAttack(effect, target);
            }
        }

        private void CancelExtraAttack(Effect effect, Entity target) {
            // The effect is cancelled before the record is written, so a record exists only for
            // effects this system stopped.
            effect.Cancel();
            RecordWasCancelled(target);
        }

        private void RecordWasCancelled(Entity target) {
            var noExtraAttacks = target.GetComponent<NoExtraAttacks>();
            ExtraAttackCancelledRecord record = History.AddRecord<ExtraAttackCancelledRecord>();
            record.TargetId = target.Id;
            // The record carries a single source id, the one GetFirstValidSourceId returns.
            record.SourceId = noExtraAttacks.GetFirstValidSourceId();
        }
    }
}
