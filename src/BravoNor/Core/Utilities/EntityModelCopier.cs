using BravoNor.Engine;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// Makes one entity model a copy of another: the same entities under the same ids.
    /// </summary>
    public class EntityModelCopier
    {
        public virtual void Copy(EntityModel source, EntityModel destination, InstanceManager instances)
        {
            destination.DeepCopyFrom(source, instances);
        }
    }
}
