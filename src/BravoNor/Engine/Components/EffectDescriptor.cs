/*
 * A pooled, deep-copyable component that builds an Effect from an instance manager and an effect
 * entity.
 */
namespace BravoNor.Engine.Components
{
    public interface EffectDescriptor : Component, Poolable, DeepCopyable
    {
        Effect ToEffect(InstanceManager instances, Entity effectEntity);
    }
}
