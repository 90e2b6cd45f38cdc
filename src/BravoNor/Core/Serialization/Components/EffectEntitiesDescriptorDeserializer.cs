/*
 * Fills an EffectEntitiesDescriptor from a required "entities" list. For each serialized entry it
 * creates one new entity in the injected EntityModel and populates it through the injected
 * Deserializer, appending the entities in list order. Both injected properties must be set first.
 */
using System.Collections.Generic;
using BravoNor.Core.Serialization;
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Serialization.Components
{
    public class EffectEntitiesDescriptorDeserializer : Deserializer
    {
        [Inject]
        public EntityModel Model { private get; set; }

        [Inject]
        public Deserializer Deserializer { private get; set; }
        
        public void Deserialize(object objectToPopulate, Dictionary<string, object> properties)
        {
            var effectEntitiesDescriptor = (EffectEntitiesDescriptor) objectToPopulate;

            var serializedEntityList = GetSerializedEntityList(properties);
            // The foreach casts each list element to Dictionary<string, object>, so any other
            // element type throws InvalidCastException.
            foreach (Dictionary<string, object> serializedEntity in serializedEntityList)
            {
                var entity = DeserializeEntity(serializedEntity);
                effectEntitiesDescriptor.Entities.Add(entity);
            }
        }

        private static IEnumerable<object> GetSerializedEntityList(Dictionary<string, object> properties)
        {
            return SerializedListGetter.GetSerializedList(properties, "entities");
        }

        private Entity DeserializeEntity(Dictionary<string, object> serializedEntity)
        {
            // The entity is created in the model before its components are deserialized, so a
            // failure partway leaves a partly filled entity in the model.
            var entity = Model.CreateEntity();
            Deserializer.Deserialize(entity, serializedEntity);
            return entity;
        }
    }
}
