namespace BravoNor.Engine.Queries
{
    /// <summary>
    /// Matches while the source of the current effect entity still fires its abilities; the entity tested plays no part.
    /// </summary>
    public class EffectEntityOwnerWillTriggerEffectsQuery : EntityQuery, Poolable, DeepCopyable
    {
        public bool Matches(Entity entity, EntityQueryContext context)
        {
            return WillTriggerEffectsQuery.WillTriggerEffects(EffectEntityOwnerIsAliveQuery.GetEffectEntityOwner(context));
        }

        public void HandleReturnToPool(InstanceManager instanceManager) { }
        public void DeepCopyFrom(object source, InstanceManager instanceManager) { }
    }
}
