/*
 * Writes an EffectValueDescriptor's map as a dictionary of EffectValue names, with key and value
 * both converted by ToString, which is the string form EffectValueDescriptorDeserializer parses
 * back with Enum.Parse.
 */
using System.Collections.Generic;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Serialization.Components
{
    public class EffectValueDescriptorSerializer : Serializer
    {
        public const string MAP_KEY = "DestToSourceMap";

        public Dictionary<string, object> Serialize(object obj)
        {
            return new Dictionary<string, object>
            {
                {MAP_KEY, SerializeDestToSourceMap((EffectValueDescriptor)obj)}
            };
        }

        private object SerializeDestToSourceMap(EffectValueDescriptor effectValueDescriptor)
        {
            var serializedMap = new Dictionary<string, object>();
            // The loop variable is a key-value pair, not a key.
            foreach (var key in effectValueDescriptor.DestToSourceMap)
            {
                serializedMap[key.Key.ToString()] = key.Value.ToString();
            }
            return serializedMap;
        }
    }
}
