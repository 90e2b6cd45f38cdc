/*
 * Routes deserialization by the runtime type of the object being filled. A deserializer registered
 * for that exact type through MapDeserializer is used, and DefaultDeserializer is used otherwise.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Core.Serialization
{
    public class MappedDeserializer : Deserializer
    {
        public Deserializer DefaultDeserializer;

        public void MapDeserializer<T>(Deserializer deserializer)
        {
            // Registering the same type twice replaces the earlier deserializer.
            DeserializerMap[typeof (T)] = deserializer;
        }

        public void Deserialize(object objectToPopulate, Dictionary<string, object> properties)
        {
            GetDeserializerForObject(objectToPopulate).Deserialize(objectToPopulate, properties);
        }

        private Deserializer GetDeserializerForObject(object objectToPopulate)
        {
            // The lookup uses the exact runtime type, so a subclass doesn't inherit its base
            // class's mapping.
            var type = objectToPopulate.GetType();
            Deserializer deserializer;
            DeserializerMap.TryGetValue(type, out deserializer);
            return deserializer ?? DefaultDeserializer;
        }

        private readonly Dictionary<Type,Deserializer> DeserializerMap = new Dictionary<Type, Deserializer>();
    }
}
