/*
 * Records a source guid for an entity, with -1 as the unset value both at construction and after
 * returning to the pool.
 */
namespace BravoNor.Engine.Components
{
    public class CreationSource : Component, Poolable, DeepCopyable
    {
        public int SourceGuid = -1;

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            SourceGuid = -1;
        }

        public void DeepCopyFrom(object source, InstanceManager instances)
        {
            CreationSource sourceComponent = (CreationSource)source;
            SourceGuid = sourceComponent.SourceGuid;
        }
    }
}
