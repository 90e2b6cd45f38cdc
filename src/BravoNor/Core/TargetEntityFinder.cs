using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core
{
    /// <summary>
    /// Finds the entities an effect entity may target: those its PrimaryTargetFilter's query
    /// matches, judged from the effect entity's source. Every list comes from the pool; the caller
    /// returns it.
    /// </summary>
    public class TargetEntityFinder
    {
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public EffectCollection Effects { private get; set; }

        public virtual PoolableList<int> FindValidPrimaryTargets(Entity effectEntity, EntityQueryContext context)
        {
            return FindMatching(effectEntity.GetComponent<PrimaryTargetFilter>(), context);
        }

        /// <summary>
        /// Targets of an effect entity that holds a filter of any kind (a continuous effect's
        /// targets included).
        /// </summary>
        public virtual PoolableList<int> FindTargets(Entity effectEntity, EntityQueryContext context)
        {
            var filter = effectEntity.GetComponent<PrimaryTargetFilter>() ?? effectEntity.GetAssignableComponent<TargetEntityFilter>();
            return FindMatching(filter, context);
        }

        /// <summary>
        /// Targets open to the choice the game currently waits on; empty when it waits on none.
        /// </summary>
        public virtual PoolableList<int> FindValidTargetsFromCurrentEffect()
        {
            return FindValidTargetsFromEffect(Effects.HasNext() ? Effects.Peek() as ChooseTargetBlockingEffect : null);
        }

        public virtual PoolableList<int> FindValidTargetsFromEffect(ChooseTargetBlockingEffect effect)
        {
            Entity effectEntity = effect == null ? null : Model.GetEntityById(effect.EffectEntityId);
            if (effectEntity == null)
            {
                return Instances.Acquire<PoolableList<int>>(false);
            }
            var context = effect.ToEntityQueryContext(Instances);
            context.SelfId = EffectEntity.GetSource(effectEntity);
            var targets = FindValidPrimaryTargets(effectEntity, context);
            Instances.Return(context);
            return targets;
        }

        private PoolableList<int> FindMatching(EntityFilter filter, EntityQueryContext context)
        {
            var result = Instances.Acquire<PoolableList<int>>(false);
            if (filter == null || filter.Query == null)
            {
                return result;
            }
            foreach (Entity entity in Model.GetAllEntities())
            {
                if (filter.Query.Matches(entity, context))
                {
                    result.Add(entity.Id);
                }
            }
            return result;
        }
    }
}
