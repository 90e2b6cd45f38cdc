/*
 * Turns an effect of type T into triggered effects. When such an effect arrives, it builds a query
 * context from it and asks Finder for the matching effect entities. For each entity, it sets the
 * context's SelfId to that entity's source and lets EffectCreator build the effects. It then
 * copies the context into each new effect and stores the effects in TriggeredEffectCollection
 * under a TriggerData naming the effect entity, original target and source. Nothing is queued
 * here; TriggeredEffectQueuingSystem later moves these effects into the effect queue.
 */
using System.Collections.Generic;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;

namespace BravoNor.Core.Systems
{
    /// <summary>
    /// A system that answers one kind of effect with the effect entities its finder picks.
    /// </summary>
    public interface TriggeredEffectSystem : EffectSystem
    {
        /// <summary>
        /// The finder decides which effect entities answer the effect.
        /// </summary>
        EffectEntityFinder Finder { get; set; }
    }

    public class TriggeredEffectSystem<T> : TriggeredEffectSystem, EffectSystem
        where T : Effect
    {
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public TriggeredEffectCollection TriggeredEffects { private get; set; }
        [Inject]
        public EffectCreator EffectCreator { private get; set; }
        /// <summary>
        /// This property has no [Inject], unlike the other members, so it must be assigned before
        /// any effect of type T is processed.
        /// </summary>
        public EffectEntityFinder Finder { get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<T>(ProcessEffect);
        }
        
        public void ProcessEffect(Effect effect)
        {
            // The context and the entity list both come from the pool and are both returned once
            // all effects are created.
            var context = effect.ToEntityQueryContext(Instances);
            var effectEntities = Finder.AcquireEffectEntityList(context);

            CreateEffects(effectEntities, context);

            Instances.Return(effectEntities);
            Instances.Return(context);
        }

        private void CreateEffects(IEnumerable<Entity> effectEntities, EntityQueryContext context)
        {
            foreach (var effectEntity in effectEntities)
            {
                // One context is reused for every effect entity, and SelfId is overwritten on each
                // pass.
                context.SelfId = EffectEntity.GetSource(effectEntity);
                CreateEffects(effectEntity, context);
            }
        }

        private void CreateEffects(Entity effectEntity, EntityQueryContext context)
        {
            var newEffects = EffectCreator.CreateEffects(effectEntity, context);
            // No TriggerData is made when the entity creates no effects, but the list is still
            // returned to the pool.
            if (newEffects.Count > 0)
            {
                AddCreatedEffects(effectEntity, newEffects, context);
            }

            Instances.Return(newEffects);
        }

        private void AddCreatedEffects(Entity effectEntity, IEnumerable<Effect> allEffects, EntityQueryContext context)
        {
            var triggerData = CreateTriggerData(effectEntity, context);

            foreach (var effect in allEffects)
            {
                // The shared context keeps changing and is returned to the pool afterwards, so
                // each effect receives its own copy through its Context.
                effect.Context.CopyFrom(context);
                TriggeredEffects.Add(triggerData, effect);
            }
        }

        private TriggerData CreateTriggerData(Entity effectEntity, EntityQueryContext context)
        {
            var triggerData = Instances.Acquire<TriggerData>();
            triggerData.EffectEntityId = effectEntity.Id;
            // OriginalTargetId comes from the triggering effect's context, and SourceId comes from
            // the source set for this effect entity.
            triggerData.OriginalTargetId = context.TargetId;
            triggerData.SourceId = context.SelfId;
            return triggerData;
        }
    }
}
