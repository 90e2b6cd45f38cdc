/*
 * Keeps a list of counter entries, each tagged with an effect duration and a source id, so that a
 * single contribution can later be removed by that pair. Entries are immutable structs. The group
 * only adds, removes or clears them, and it carries an IsPersistent flag.
 */
using System.Collections.Generic;
using BravoNor.Engine.Effects;
using BravoNor.Engine;

namespace BravoNor.Engine.Components.Data
{
	/// <summary>
	/// An immutable value triple. As a struct, its default equality compares all three fields,
	/// which List.Remove relies on.
	/// </summary>
	public struct ModifiableCounterEntry
	{
		public readonly EffectDuration Duration;
		public readonly int SourceId;
		public readonly int Value;

		public ModifiableCounterEntry(EffectDuration duration, int sourceId, int value)
		{
			Duration = duration;
			SourceId = sourceId;
			Value = value;
		}
	}

	public class ModifiableCounterGroup : DeepCopyable
	{
		public readonly List<ModifiableCounterEntry> Entries = new List<ModifiableCounterEntry>();
		public bool IsPersistent = false;

		public void AddEntry(EffectDuration duration, int sourceId, int value)
		{
			ModifiableCounterEntry newEntry = new ModifiableCounterEntry(duration, sourceId, value);
			Entries.Add(newEntry);
		}

		/// <summary>
		/// Removes only the first entry whose duration and source id both match, and ignores Value.
		/// Does nothing when no entry matches.
		/// </summary>
		public void RemoveEntry(EffectDuration duration, int sourceId)
		{
			for (int i=0; i<Entries.Count; i++)
			{
				//This is a little hacky, but it avoids the object allocation from using LINQ ToList. 
				ModifiableCounterEntry entryCandidate = Entries[i];
				if (entryCandidate.Duration == duration && entryCandidate.SourceId == sourceId)
				{
					// No earlier entry matched both duration and source id, so Remove finds this
					// same element at index i.
					Entries.Remove(entryCandidate);
					return;
				}
			}
		}
		public void ClearAllEntries()
		{
			Entries.Clear();
		}

		/// <summary>
		/// Appends the source entries to any entries already present instead of replacing them.
		/// Because entries are structs, the copy shares no objects with the source.
		/// </summary>
		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			IsPersistent = ((ModifiableCounterGroup)source).IsPersistent;
			Entries.AddRange(((ModifiableCounterGroup)source).Entries);
		}
	}
}
