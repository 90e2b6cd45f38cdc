/*
 * Reads a required list from a serialized dictionary. It throws SerializationException when the
 * key is absent, its value is null, or the value is not exactly a List<object>, unlike the
 * optional lookups in the component deserializers, which skip such cases.
 */
using System.Collections.Generic;

namespace BravoNor.Core.Serialization
{
    public static class SerializedListGetter
    {
        public static IEnumerable<object> GetSerializedList(IDictionary<string, object> properties, string keyName)
        {
            object serializedList;
            properties.TryGetValue(keyName, out serializedList);

            if (serializedList == null)
            {
                throw new SerializationException("Missing " + keyName + " key");
            }

            var serializedComponents = serializedList as List<object>;

            if (serializedComponents == null)
            {
                throw new SerializationException("Value for " + keyName + " key is not a list");
            }
            return serializedComponents;
        }
    }
}
