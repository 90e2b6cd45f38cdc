/*
 * Decides whether an effect entity's conditions let it fire. CreateEvaluators fills the evaluator
 * table once, and ShouldTriggerEffect then walks the entity's components, sending each Condition
 * to Passes. Passes first looks for an evaluator keyed by the condition's exact runtime type, then
 * falls back to type checks that read the context and the model.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// An effect entity triggers only when every condition it holds passes. Self, trigger source
    /// and trigger target filters test their query against that entity of the context; the other
    /// conditions go to their evaluators.
    /// </summary>
    public class TriggerValidator
    {
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public EntityFinder EntityFinder { private get; set; }

        /// <summary>
        /// Keyed by exact type, so a subclass of a registered condition finds no entry here and
        /// goes to the type checks in Passes.
        /// </summary>
        private readonly Dictionary<Type, ConditionEvaluator> Evaluators = new Dictionary<Type, ConditionEvaluator>();

        /// <summary>
        /// EntityFinder must already be injected when this runs, because the query evaluator is
        /// handed its value at this point.
        /// </summary>
        [PostConstruct]
        public void CreateEvaluators()
        {
            Evaluators[typeof(EffectValueCondition)] = new EffectValueConditionEvaluator();
            Evaluators[typeof(QueryEntityCondition)] = new QueryEntityConditionEvaluator { EntityFinder = EntityFinder };
            Evaluators[typeof(SelfLaneEntityFilter)] = new SelfLaneContainsConditionEvaluator();
            Evaluators[typeof(TargetLaneEntityFilter)] = new TargetLaneContainsConditionEvaluator();
        }

        public virtual bool ShouldTriggerEffect(Entity effectEntity, EntityQueryContext context)
        {
            // Components that are not conditions are skipped, so an entity with no conditions
            // always triggers.
            foreach (Component component in effectEntity.Components)
            {
                var condition = component as Condition;
                // The first failing condition ends the walk, and the remaining conditions are not
                // evaluated.
                if (condition != null && !Passes(condition, effectEntity, context))
                {
                    return false;
                }
            }
            return true;
        }

        private bool Passes(Condition condition, Entity effectEntity, EntityQueryContext context)
        {
            ConditionEvaluator evaluator;
            // A registered type always goes to its evaluator, even when it would also match one of
            // the checks below.
            if (Evaluators.TryGetValue(condition.GetType(), out evaluator))
            {
                return evaluator.Evaluate(condition, effectEntity, context);
            }
            if (condition is OncePerTurnCondition || condition is OncePerGameCondition)
            {
                // The Triggered marker is set once the entity's effects have run.
                return !effectEntity.HasComponent<Triggered>();
            }
            if (condition is SelfEntityFilter)
            {
                return Matches((EntityFilter)condition, context.SelfId, context);
            }
            if (condition is TriggerSourceFilter)
            {
                return Matches((EntityFilter)condition, context.SourceId, context);
            }
            if (condition is TriggerTargetFilter)
            {
                return Matches((EntityFilter)condition, context.TargetId, context);
            }
            if (condition is PlayerInfoCondition)
            {
                return MatchesPlayer((PlayerInfoCondition)condition, context);
            }
            // Any condition type handled nowhere above passes.
            return true;
        }

        private bool Matches(EntityFilter filter, int entityId, EntityQueryContext context)
        {
            Entity entity = Model.GetEntityById(entityId);
            // An id missing from the model fails the filter, while a filter with no query accepts
            // any existing entity.
            return entity != null && (filter.Query == null || filter.Query.Matches(entity, context));
        }

        private bool MatchesPlayer(PlayerInfoCondition condition, EntityQueryContext context)
        {
            // Every faction other than Plants is looked up as Zombies.
            Type faction = condition.Faction == FactionType.Plants ? typeof(Plants) : typeof(Zombies);
            foreach (Entity entity in Model.GetAllEntities())
            {
                if (entity.HasComponent<Player>() && entity.HasComponent(faction))
                {
                    // Only the first player in model order with that faction is tested; no such
                    // player makes the condition fail at the end.
                    return condition.Query == null || condition.Query.Matches(entity, context);
                }
            }
            return false;
        }
    }
}
