/*
 * Writes an ExtraAttackRecord to History for each ExtraAttackInLaneEffect, holding its target id
 * and effect entity id. The effect itself is not altered.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Components;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine.Records;
using BravoNor.Core.Utilities;

namespace BravoNor.Core.Systems
{
    public class ExtraAttackRecorderSystem : EffectSystem
    {
        [Inject]
        public History History { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<ExtraAttackInLaneEffect>(ProcessEffect);
        }

        public void ProcessEffect(ExtraAttackInLaneEffect effect)
        {
            ExtraAttackRecord record = History.AddRecord<ExtraAttackRecord>();
            record.TargetId = effect.TargetId;
            record.EffectEntityId = effect.EffectEntityId;
        }
    }
}
