using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Takes an entity out of the game, with the effect entities it owns, and returns them to the
    /// pool.
    /// </summary>
    public class EntityDestroyer
    {
        [Inject]
        public EntityModel Model { private get; set; }
        [Inject]
        public InstanceManager Instances { private get; set; }

        public virtual void DestroyEntity(Entity entity)
        {
            if (entity == null)
            {
                return;
            }
            var effectEntities = entity.GetComponent<EffectEntities>();
            if (effectEntities != null)
            {
                foreach (int id in effectEntities.EntityIds)
                {
                    DestroyEntity(Model.GetEntityById(id));
                }
            }
            Model.RemoveEntity(entity);
            Instances.Return(entity);
        }
    }
}
