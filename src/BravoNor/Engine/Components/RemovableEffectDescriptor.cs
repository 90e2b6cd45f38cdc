/*
 * An effect descriptor that also builds a removal Effect from the same instance manager and
 * entity.
 */
namespace BravoNor.Engine.Components
{
    public interface RemovableEffectDescriptor : EffectDescriptor
    {
        Effect ToRemovalEffect(InstanceManager instances, Entity effectEntity);
    }
}
