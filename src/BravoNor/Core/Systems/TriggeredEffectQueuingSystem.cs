/*
 * Moves effects collected by triggers into the main effect queue. It watches every effect. When
 * the effect collection is about to move to a new group, it gathers the pending triggers whose
 * effect entity still exists and sorts them with EffectEntityByIdSorter. It sorts each trigger's
 * effects by target, then adds them after the current group in batches, one batch per run of
 * triggers that share a source and an original target. Afterwards the pending triggers are cleared
 * and the pooled list is returned.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;

namespace BravoNor.Core.Systems
{
    public class TriggeredEffectQueuingSystem : EffectSystem, EffectProcessor
    {
        [Inject]
        public EffectCollection Effects { private get; set; }
        [Inject]
        public TriggeredEffectCollection TriggeredEffects { private get; set; }
        [Inject]
        public InstanceManager InstanceManager { private get; set; }
        [Inject]
        public EffectEntityByIdSorter EffectEntityByIdSorter { private get; set; }
        [Inject]
        public EffectByTargetSorter EffectByTargetSorter { private get; set; }
        [Inject]
        public EntityModel Entities { private get; set; }
        [Inject]
        public TriggeredEffectGrouper EffectGrouper { private get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForAllEffects(this);
        }
        
        public void ProcessEffect(Effect effect)
        {
            // Triggers are flushed only at a group boundary, so the triggers raised within one
            // group are queued together.
            if (Effects.ShiftWillChangeGroup())
            {
                QueueTriggeredEffects();
            }
        }

        private void QueueTriggeredEffects()
        {
            var triggeredEffects = TriggeredEffects.GetTriggeredEffects();
            var allTriggers = InstanceManager.Acquire<PoolableList<TriggerData>>(false);

            foreach (var trigger in triggeredEffects.Keys)
            {
                // Triggers whose effect entity no longer exists are dropped, and their effects are
                // never queued.
                if (Entities.EntityExists(trigger.EffectEntityId))
                {
                    allTriggers.Add(trigger);
                }
            }

            ListSorter.Sort(allTriggers, EffectEntityByIdSorter);
            AddEffectsGroupedBySourceId(allTriggers, triggeredEffects);

            // Pending triggers are cleared only after every kept trigger's effects have been
            // added.
            TriggeredEffects.Clear(InstanceManager);
            InstanceManager.Return(allTriggers);
        }

        private void AddEffectsGroupedBySourceId(
            IEnumerable<TriggerData> triggerDataList,
            Dictionary<TriggerData, List<Effect>> effects)
        {
            TriggerData previousTriggerData = null;
            var currentGroup = new List<Effect>();

            foreach (var nextTriggerData in triggerDataList)
            {
                // Each trigger's effect list is sorted in place by target before it is grouped.
                var unsortedEffectsForNextTrigger = effects[nextTriggerData];
                ListSorter.Sort(unsortedEffectsForNextTrigger, EffectByTargetSorter);

                // A change of source or original target queues the batch built so far and clears
                // the list for the next batch; e.g. triggers with (source, target) of (5,7),
                // (5,7), (9,7) give two batches.
                if (ShouldChangeGroups(previousTriggerData, nextTriggerData))
                {
                    Effects.AddAfterCurrentGroup(currentGroup);
                    currentGroup.Clear();
                }

                EffectGrouper.AddGroup(currentGroup, unsortedEffectsForNextTrigger, nextTriggerData.EffectEntityId);

                previousTriggerData = nextTriggerData;
            }

            // The last batch is queued here; nothing is added when no triggers were kept.
            if (currentGroup.Count > 0)
            {
                Effects.AddAfterCurrentGroup(currentGroup);
            }
        }

        private static bool ShouldChangeGroups(TriggerData previousTriggerData, TriggerData nextTriggerData)
        {
            // The first trigger never starts a new batch.
            if (previousTriggerData == null)
            {
                return false;
            }
            // The effect entity id is not compared, so triggers from different effect entities of
            // one source on one target share a batch.
            var sourceChanged = !(previousTriggerData.SourceId == nextTriggerData.SourceId);
            var originalTargetChanged = !(previousTriggerData.OriginalTargetId == nextTriggerData.OriginalTargetId);
            return sourceChanged || originalTargetChanged;
        }
    }
}
