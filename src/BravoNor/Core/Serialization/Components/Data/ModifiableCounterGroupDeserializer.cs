/*
 * Rebuilds a ModifiableCounterGroup from the dictionary form written by
 * ModifiableCounterGroupSerializer. The IsPersistent flag is required, while the Counters list is
 * optional. Each list entry that is a dictionary becomes one AddEntry call with its source id,
 * duration and value.
 */
using System.Collections.Generic;
using BravoNor.Core.Serialization;
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Effects;

namespace BravoNor.Core.Serialization.Components.Data
{
    public class ModifiableCounterGroupDeserializer : Deserializer
    {
        public void Deserialize(object objectToPopulate, Dictionary<string, object> properties)
        {
            // A missing IsPersistent key throws from the indexer, unlike Counters, which is read
            // with TryGetValue.
            var isPersistent = (bool) properties["IsPersistent"];
            var modifiableCounter = (ModifiableCounterGroup)objectToPopulate;
            modifiableCounter.IsPersistent = isPersistent;
            var serializedEntries = GetCounters(properties);
            if (serializedEntries != null)
            {
                DeserializeEntries(serializedEntries, modifiableCounter);
            }
        }

        private static void DeserializeEntries(IEnumerable<object> serializedEntries,
            ModifiableCounterGroup modifiableCounter)
        {
            foreach (var serializedObject in serializedEntries)
            {
                DeserializeEntry(modifiableCounter, serializedObject);
            }
        }

        private static void DeserializeEntry(ModifiableCounterGroup modifiableCounter, object serializedObject)
        {
            // Entries that aren't string-keyed dictionaries are skipped rather than failing the
            // whole group.
            var serializedEntry = serializedObject as Dictionary<string, object>;
            if (serializedEntry != null)
            {
                var sourceId = (int) serializedEntry["SourceId"];
                var duration = (int) serializedEntry["Duration"];
                var value = (int) serializedEntry["Value"];
                // Duration was stored as an int and is cast back to EffectDuration here; AddEntry
                // takes duration before sourceId.
                modifiableCounter.AddEntry((EffectDuration) duration, sourceId, value);
            }
        }

        private IEnumerable<object> GetCounters(IDictionary<string, object> properties)
        {
            object serializedCounters;
            properties.TryGetValue("Counters", out serializedCounters);
            // Returns null when the key is absent or the value is not exactly a List<object>, and
            // the caller then adds no entries.
            return serializedCounters as List<object>;
        }
    }
}
