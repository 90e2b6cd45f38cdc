/*
 * Returns the source guid recorded in an entity's CreationSource component. The result is -1 when
 * the entity is absent from the model or lacks that component, so callers must treat -1 as not
 * found.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core
{
    public class CreationSourceFinder
    {
        private readonly EntityModel Model;

        public CreationSourceFinder(EntityModel model)
        {
            this.Model = model;
        }

        public virtual int FindCreationSourceGuid(int entityId)
        {
            Entity e = Model.GetEntityById(entityId);
            if (e != null)
            {
                var creationSource = e.GetComponent<CreationSource>();
                if (creationSource != null)
                {
                    return creationSource.SourceGuid;
                }
            }
            return -1;
        }
    }
}
