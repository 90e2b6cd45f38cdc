/*
 * Base for abilities that are active while any counter entry exists. Sources add and remove
 * entries keyed by duration and source id. MakePersistant marks the group persistent and adds a
 * permanent entry with source -1, which GetFirstValidSourceId skips. Reset keeps one entry for
 * persistent abilities and clears all entries otherwise, and pooling clears both the entries and
 * the persistent flag.
 */
using BravoNor.Engine.Components.Data;
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Components
{
    public abstract class GrantableAbility : Component, Poolable, DeepCopyable
    {
        public readonly ModifiableCounterGroup Counters = new ModifiableCounterGroup();

        public void MakePersistant(int abilityValue = 0)
        {
            Counters.IsPersistent = true;

            const int sourceId = -1;
            AddCounter(EffectDuration.Permanent, sourceId, abilityValue);
        }

        public bool IsActive()
        {
            return Counters.Entries.Count > 0;
        }

        public void AddCounter(EffectDuration duration, int sourceId, int counterValue = 0)
        {
            Counters.AddEntry(duration, sourceId, counterValue);
        }

        public void RemoveCounter(EffectDuration duration, int sourceId)
        {
            Counters.RemoveEntry(duration, sourceId);
        }

        /// <summary>
        /// Remove all effects of ability for a given duration
        /// </summary>
        public void RemoveAllCountersForDuration(EffectDuration effectDuration)
        {
            // Edits Entries directly instead of going through RemoveEntry, so every entry of that
            // duration goes, whatever its source.
            Counters.Entries.RemoveAll(x => x.Duration == effectDuration);
        }

        public int GetFirstValidSourceId()
        {
            foreach (var entry in Counters.Entries)
            {
                if (-1 != entry.SourceId)
                {
                    return entry.SourceId;
                }
            }

            return -1;
        }

        public void Reset()
        {
            // A persistent ability keeps one entry, so IsActive stays true; any other ability
            // loses every entry and becomes inactive.
            if (Counters.IsPersistent) 
            {
                ResetWithPermanentCounter();
            }
            else
            {
                Counters.ClearAllEntries();
            }
        }

        private void ResetWithPermanentCounter()
        {
            if (Counters.Entries.Count > 0)
            {
                // Index 0 is kept whatever it holds; after MakePersistant on an empty group that
                // is the permanent entry, but entries added earlier would come first.
                ModifiableCounterEntry keep = Counters.Entries[0];
                Counters.ClearAllEntries();
                Counters.Entries.Add(keep);
            }
            else
            {
                Counters.ClearAllEntries();
                // An empty persistent group gets a new permanent entry with value 0 and source -1,
                // so any earlier ability value is not restored.
                MakePersistant();
            }
        }

        public void HandleReturnToPool(InstanceManager instanceManager)
        {
            Counters.IsPersistent = false;
            Counters.ClearAllEntries();
        }

        public void DeepCopyFrom(object source, InstanceManager instanceManager)
        {
            Counters.DeepCopyFrom(((GrantableAbility)source).Counters, instanceManager);
        }
    }
}
