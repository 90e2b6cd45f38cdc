using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches while the source of the current effect entity is alive; the entity tested plays no part.
    /// </summary>
    public class EffectEntityOwnerIsAliveQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            return IsAliveQuery.IsAlive(GetEffectEntityOwner(context));
        }

        public static Entity GetEffectEntityOwner(EntityQueryContext context)
        {
            Entity effectEntity = context.GetEffectEntity();
            if (effectEntity == null || !effectEntity.HasComponent<EffectEntity>())
            {
                return null;
            }
            return context.GetEntity(EffectEntity.GetSource(effectEntity));
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
