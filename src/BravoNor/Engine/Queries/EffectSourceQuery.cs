using BravoNor.Engine.Components;

namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches the source of the current effect entity, the card or player whose ability it is.
    /// </summary>
    public class EffectSourceQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            Entity effectEntity = context.GetEffectEntity();
            if (effectEntity == null || !effectEntity.HasComponent<EffectEntity>())
            {
                return false;
            }
            return entity.Id == EffectEntity.GetSource(effectEntity);
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
