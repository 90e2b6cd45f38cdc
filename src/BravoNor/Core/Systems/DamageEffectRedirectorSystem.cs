/*
 * Intercepts each DamageEffect and, when a candidate redirect effect entity has valid targets,
 * cancels the damage and queues that entity's effects instead. Candidates come from Finder and are
 * kept only if they still exist and pass the target checks. Among those, the one
 * EffectEntityByIdSorter puts first wins. The original damage is recorded in History with zero
 * damage before it is cancelled. One pooled query context built from the damage effect is shared
 * through selection, effect creation and context copying. It, the candidate list and the created
 * list are returned to Instances on every path.
 */
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Core.Utilities;
using System;
using System.Collections.Generic;

namespace BravoNor.Core.Systems
{
    public class DamageEffectRedirectorSystem : EffectSystem
    {
        [Inject]
        public InstanceManager Instances { private get; set; }

        [Inject]
        public EntityModel EntityModel { private get; set; }

        [Inject]
        public EffectCreator EffectCreator { private get; set; }

        [Inject]
        public EffectEntityByIdSorter EffectEntityByIdSorter { private get; set; }

        [Inject]
        public TargetEntityFinder TargetFinder { private get; set; }

        [Inject]
        public TriggeredEffectTargetScoper TargetScoper { private get; set; }

        [Inject]
        public TriggeredEffectTargetChooser TargetChooser { private get; set; }

        [Inject]
        public EffectCollection EffectCollection { private get; set; }

        [Inject]
        public History History { private get; set; }

        [Inject]
        public GameStateUtils GameStateUtils { private get; set; }

        public EffectEntityFinder Finder { get; set; }

        public void RegisterEffectHandlers(EffectRouter router)
        {
            router.RegisterForEffect<DamageEffect>(ProcessEffect);
        }

        public void ProcessEffect(DamageEffect redirectedEffect)
        {
            EntityQueryContext context = redirectedEffect.ToEntityQueryContext(Instances);

            // The candidate list is returned as soon as selection is done; only the chosen Entity
            // is kept.
            PoolableList<Entity> list = Finder.AcquireEffectEntityList(context);
            // Selection rewrites the context's SelfId while testing each candidate, so SelfId is
            // set again from the chosen entity before effects are created.
            Entity chosenEffectEntity = SelectReplacementEffectEntity(list, redirectedEffect.TargetId, context);
            Instances.Return(list);

            if (chosenEffectEntity == null)
            {
                // With no candidate, the damage effect is left uncancelled and runs as normal.
                Instances.Return(context);
                return;
            }

            chosenEffectEntity.AddComponent<DamageEffectRedirectorContext>().FromOriginalEffect(redirectedEffect);

            // Health is read before cancelling so the record carries the target's current value;
            // for example, a target at 6 health is recorded as taking 0 damage at 6.
            int originalTargetHealth = EntityModel.GetComponentByEntityId<Health>(redirectedEffect.TargetId).CalculateHealth();
            DamageRecorder.RecordDamage(History, redirectedEffect, 0, originalTargetHealth);

            redirectedEffect.Cancel();

            context.SetSelfIdFromEffectEntity(chosenEffectEntity);
            PoolableList<Effect> createdEffects = EffectCreator.CreateEffects(chosenEffectEntity, context);

            // The start effect goes to index 0 so it comes before the redirect's effects. It is
            // left out when any created effect is at its choose-target phase or when nothing was
            // created.
            if (ShouldAddRedirectAbilityStart(createdEffects))
            {
                RedirectAbilityStartEffect redirectAbilityStartEffect = CreateRedirectAbilityStartEffect(chosenEffectEntity);
                redirectAbilityStartEffect.OriginalSourceId = redirectedEffect.SourceId;
                createdEffects.Insert(0, redirectAbilityStartEffect);
            }

            // Runs after the insert so the start effect also receives the context.
            CopyContextData(createdEffects, context);

            // Queued after the current group, not into it, so the rest of the current group
            // processes first.
            EffectCollection.AddAfterCurrentGroup(createdEffects);
            Instances.Return(createdEffects);
            Instances.Return(context);
        }

        static void CopyContextData(IList<Effect> createdEffects, EntityQueryContext context)
        {
            for (int i = 0; i < createdEffects.Count; ++i)
            {
                createdEffects[i].Context.CopyFrom(context);
            }
        }

        /// <summary>
        /// Example: two created effects, neither in the choose-target phase, give true; an empty
        /// list gives false.
        /// </summary>
        bool ShouldAddRedirectAbilityStart(ICollection<Effect> createdEffects)
        {
            foreach (var effect in createdEffects)
            {
                if (GameStateUtils.IsEffectChooseTargetPhase(effect))
                {
                    return false;
                }
            }

            return createdEffects.Count > 0;
        }

        /// <summary>
        /// A candidate passes only if targets remain after the primary finder, then the scoper,
        /// then the chooser have narrowed the list. It also changes SelfId on the shared context.
        /// </summary>
        bool EffectEntityHasValidTargets(Entity effectEntity, EntityQueryContext context)
        {
            context.SetSelfIdFromEffectEntity(effectEntity);
            PoolableList<int> targets = TargetFinder.FindValidPrimaryTargets(effectEntity, context);
            PrimaryTargetFilter filter = effectEntity.GetComponent<PrimaryTargetFilter>();
            TargetScoper.FilterTargets(filter, targets);
            TargetChooser.ChooseTargets(filter, targets);
            bool result = targets.Count > 0;
            Instances.Return(targets);
            return result;
        }

        Entity SelectReplacementEffectEntity(IEnumerable<Entity> effectEntities, int originalTargetId, EntityQueryContext context)
        {
            // One pooled TriggerData is made per candidate that passes, used only so the sorter
            // can order them.
            PoolableList<TriggerData> validTriggerEntities = Instances.Acquire<PoolableList<TriggerData>>();

            foreach (var effectEntity in effectEntities)
            {
                // Candidates already removed from the model are skipped before their targets are
                // checked.
                if (EntityModel.EntityExists(effectEntity.Id)
                    && EffectEntityHasValidTargets(effectEntity, context))
                {
                    TriggerData triggerData = Instances.Acquire<TriggerData>();
                    triggerData.EffectEntityId = effectEntity.Id;
                    triggerData.OriginalTargetId = originalTargetId;
                    triggerData.SourceId = EffectEntity.GetSource(effectEntity);
                    validTriggerEntities.Add(triggerData);
                }
            }

            if (validTriggerEntities.Count == 0)
            {
                Instances.Return(validTriggerEntities);
                return null;
            }

            // With several valid candidates, for example ids 12 and 7, whichever the sorter places
            // first is chosen and the rest are discarded.
            ListSorter.Sort(validTriggerEntities, EffectEntityByIdSorter);
            Entity result = EntityModel.GetEntityById(validTriggerEntities[0].EffectEntityId);

            foreach (TriggerData triggerData in validTriggerEntities)
            {
                // Every TriggerData and the list go back to the pool; only the resolved Entity
                // leaves this method.
                Instances.Return(triggerData);
            }

            Instances.Return(validTriggerEntities);

            return result;
        }

        RedirectAbilityStartEffect CreateRedirectAbilityStartEffect(Entity effectEntity)
        {
            // The cast throws InvalidCastException if the creator returns a different start-effect
            // type.
            return (RedirectAbilityStartEffect)EffectCreator.CreateAbilityStartEffect(effectEntity.Id);
        }
    }
}
