/*
 * Builds the targeting Effect, given only an instance manager.
 */
namespace BravoNor.Engine.Components
{
    public interface TargetDescriptor
    {
        Effect ToTargetEffect(InstanceManager instances);
    }
}
