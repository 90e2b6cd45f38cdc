/*
 * Writes a ModifiableCounterGroup as a dictionary with its persistence flag and a list of
 * per-entry dictionaries. The key names must stay in step with the literal strings in
 * ModifiableCounterGroupDeserializer, which doesn't reference these constants.
 */
using System.Collections.Generic;
using BravoNor.Core.Serialization;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Core.Serialization.Components.Data
{
    public class ModifiableCounterGroupSerializer : Serializer
    {
        public const string PERSISTENT_KEY = "IsPersistent";
        public const string COUNTERS_KEY = "Counters";
        public const string SOURCE_ID_KEY = "SourceId";
        public const string DURATION_KEY = "Duration";
        public const string VALUE_KEY = "Value";
        
        public virtual Dictionary<string, object> Serialize(object obj)
        {
            var modifiableCounter = (ModifiableCounterGroup) obj;
            return new Dictionary<string, object>
            {
                {PERSISTENT_KEY, modifiableCounter.IsPersistent},
                {COUNTERS_KEY, SerializeDurations(modifiableCounter)}
            };
        }

        /// <summary>
        /// The list keeps the order of counter.Entries; an empty group yields an empty list, not a
        /// missing key.
        /// </summary>
        private List<object> SerializeDurations(ModifiableCounterGroup counter)
        {
            var serializedCounters = new List<object>();
            foreach (var entry in counter.Entries)
            {
                var serializedEntry = SerializeEntry(entry);
                serializedCounters.Add(serializedEntry);
            }
            return serializedCounters;
        }

        /// <summary>
        /// Duration is written as its integer enum value, so renumbering EffectDuration changes
        /// what stored data means.
        /// </summary>
        private object SerializeEntry(ModifiableCounterEntry entry)
        {
            return new Dictionary<string, object>
            {
                {SOURCE_ID_KEY, entry.SourceId},
                {DURATION_KEY, (int) entry.Duration},
                {VALUE_KEY, entry.Value}
            };
        }
    }
}
