/*
 * Writes an EffectEntitiesDescriptor as an "entities" list, delegating each entity to the injected
 * EntitySerializer, in the shape EffectEntitiesDescriptorDeserializer reads back.
 */
using System.Collections.Generic;
using BravoNor.Core.Serialization;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Serialization.Components
{
    public class EffectEntitiesDescriptorSerializer : Serializer
    {
        public const string ENTITIES_KEY = "entities";

        [Inject]
        public Serializer EntitySerializer { private get; set; }

        public Dictionary<string, object> Serialize(object obj)
        {
            return new Dictionary<string, object>()
            {
                {ENTITIES_KEY, SerializeEntities((EffectEntitiesDescriptor)obj)}
            };
        }

        /// <summary>
        /// Returns the bare list without the wrapping dictionary, in the order of
        /// descriptor.Entities; an empty descriptor yields an empty list.
        /// </summary>
        public List<object> SerializeEntities(EffectEntitiesDescriptor effectEntitiesDescriptor)
        {
            var serializedEntityList = new List<object>();
            foreach (var entity in effectEntitiesDescriptor.Entities)
            {
                serializedEntityList.Add(EntitySerializer.Serialize(entity));
            }
            return serializedEntityList;
        }
    }
}
