using System;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Finds the effect entities that answer one kind of event: those holding the finder's trigger
    /// component whose conditions pass for the event's context, in id order.
    /// </summary>
    public class EffectEntityFinder
    {
        private readonly Type TriggerType;
        private readonly EntityModel Model;
        private readonly InstanceManager Instances;
        private readonly TriggerValidator Validator;

        public EffectEntityFinder(Type triggerType, EntityModel model, InstanceManager instances, TriggerValidator validator)
        {
            TriggerType = triggerType;
            Model = model;
            Instances = instances;
            Validator = validator;
        }

        /// <summary>
        /// The list comes from the pool; the caller returns it. The context's SelfId is changed.
        /// </summary>
        public virtual PoolableList<Entity> AcquireEffectEntityList(EntityQueryContext context)
        {
            var result = Instances.Acquire<PoolableList<Entity>>(false);
            foreach (Entity entity in Model.GetAllEntities())
            {
                if (!entity.HasComponent(TriggerType) || !entity.HasComponent<EffectEntity>())
                {
                    continue;
                }
                context.SelfId = EffectEntity.GetSource(entity);
                if (Validator.ShouldTriggerEffect(entity, context))
                {
                    result.Add(entity);
                }
            }
            return result;
        }
    }
}
