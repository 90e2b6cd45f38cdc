/*
 * Records in history that a redirected ability has started, copying the effect's ids into a
 * RedirectAbilityStartRecord. When the effect entity has a component assignable to Redirector, the
 * record also stores that component's runtime type as the trigger type.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Records;
using System;

namespace BravoNor.Core.Systems {
    public class RedirectAbilityStartSystem : EffectSystem {
        [Inject]
        public History History { private get; set; }

        [Inject]
        public EntityModel Entities { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router) {
            router.RegisterForEffect<RedirectAbilityStartEffect>(ProcessEffect);
        }

        public void ProcessEffect(RedirectAbilityStartEffect effect) {
            RedirectAbilityStartRecord record = History.AddRecord<RedirectAbilityStartRecord>();
            record.OriginalSourceId = effect.OriginalSourceId;
            record.SetValue<int>(RecordKey.EffectEntityId, effect.EffectEntityId);
            record.SetValue<int>(RecordKey.SourceId, effect.SourceId);
            record.SetValue<int>(RecordKey.AbilityGroupId, effect.AbilityGroupId);
            record.SetValue<int>(RecordKey.EffectGroupId, effect.EffectGroupId);
            Redirector redirector = Entities.GetEntityById(effect.EffectEntityId).GetAssignableComponent<Redirector>();
            // Effect entities without a Redirector component get no TriggerType entry, so readers
            // of the record must handle it being absent.
            if(redirector != null) {
                record.SetValue<Type>(RecordKey.TriggerType, redirector.GetType());
            }
        }
    }
}
