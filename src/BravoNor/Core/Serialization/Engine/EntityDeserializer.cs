/*
 * Rebuilds an entity's components from a required "components" list. Each entry's "$type" picks
 * the component type to add, and the injected ReferenceTypeDeserializer fills it from the entry's
 * "$data". An EffectEntitiesDescriptor component is not kept: once filled, its nested entities are
 * linked to the owner through an EffectEntities component and EffectEntity back-references, and
 * the descriptor is removed. Components are added in list order.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Serialization.Engine
{
    public class EntityDeserializer : Deserializer
    {
        [Inject]
        public ReferenceTypeDeserializer ReferenceTypeDeserializer { private get; set; }

        public void Deserialize(object objectToPopulate, Dictionary<string, object> properties)
        {
            var deserializedEntity = (Entity)objectToPopulate;
            var serializedComponents = GetSerializedComponents(properties);
            foreach (Dictionary<string, object> serializedComponentState in serializedComponents)
            {
                DeserializeComponent(serializedComponentState, deserializedEntity);
            }
        }

        private IEnumerable<object> GetSerializedComponents(IDictionary<string, object> properties)
        {
            return SerializedListGetter.GetSerializedList(properties, "components");
        }

        private void DeserializeComponent(IDictionary<string, object> serializedComponent, Entity entity)
        {
            var type = SerializedTypeGetter.GetTypeFromSerializedState(serializedComponent);
            // The component is created by the entity itself rather than by
            // SerializedObjectCreator, then populated in place.
            var component = entity.AddComponent(type);
            ReferenceTypeDeserializer.Deserialize(component,serializedComponent);
            if (typeof(EffectEntitiesDescriptor) == type)
            {
                TransformToEffectEntities((EffectEntitiesDescriptor)component, entity);
            }
        }

        /// <summary>
        /// For each nested entity, the owner's EffectEntities gains its id, and the nested entity
        /// gains an EffectEntity whose SourceId is the owner's id.
        /// </summary>
        private void TransformToEffectEntities(EffectEntitiesDescriptor descriptor, Entity entity)
        {
            // GetOrAdd means an EffectEntities already on the entity keeps its ids and gains the
            // new ones, instead of being replaced.
            var effectEntities = entity.GetOrAddComponent<EffectEntities>();
            foreach (var effectEntity in descriptor.Entities)
            {
                SetupReciprocalRelationship(entity.Id, effectEntities, effectEntity);
            }

            descriptor.Entities.Clear();
            entity.RemoveComponent<EffectEntitiesDescriptor>();
        }

        private static void SetupReciprocalRelationship(int entityId, EffectEntities effectEntities, Entity effectEntity)
        {
            effectEntities.EntityIds.Add(effectEntity.Id);
            var effectDescriptor = effectEntity.AddComponent<EffectEntity>();
            effectDescriptor.SourceId = entityId;
        }
    }
}
