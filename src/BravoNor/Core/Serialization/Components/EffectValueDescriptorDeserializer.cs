/*
 * Rebuilds an EffectValueDescriptor's destination-to-source map from an optional "DestToSourceMap"
 * dictionary whose keys and values are EffectValue names as strings.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Serialization.Components
{
    public class EffectValueDescriptorDeserializer : Deserializer
    {
        private const string MAP_KEY = "DestToSourceMap";

        public void Deserialize(object objectToPopulate, Dictionary<string, object> properties)
        {
            var effectValueDescriptor = (EffectValueDescriptor) objectToPopulate;
            var serializedMap = GetSerializedMap(properties);
            // A missing key, or a value that isn't a Dictionary<string, object>, leaves the
            // descriptor unchanged.
            if (serializedMap != null)
            {
                ParseMapValues(serializedMap, effectValueDescriptor);
            }
        }

        private static void ParseMapValues(Dictionary<string, object> serializedMap, EffectValueDescriptor descriptor)
        {
            foreach (var key in serializedMap.Keys)
            {
                // Enum.Parse matches names case-sensitively and throws on an unknown name, so
                // renaming an EffectValue member breaks loading of stored data.
                var dest = (EffectValue)System.Enum.Parse(typeof(EffectValue), key);
                var source = (EffectValue)System.Enum.Parse(typeof(EffectValue), (string)serializedMap[key]);
                // The indexer assignment overwrites any existing mapping for dest instead of
                // throwing.
                descriptor.DestToSourceMap[dest] = source;
            }
        }

        private static Dictionary<string, object> GetSerializedMap(IDictionary<string, object> properties)
        {
            object serializedMap;
            properties.TryGetValue(MAP_KEY, out serializedMap);
            return serializedMap as Dictionary<string, object>;
        }
    }
}
