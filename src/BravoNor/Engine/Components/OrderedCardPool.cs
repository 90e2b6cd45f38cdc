/*
 * A component that holds an ordered list of pooled CardPoolEntry objects, which it owns.
 * GetNextCard looks at the front entry without removing it, and ContainsCardEntity scans by entity
 * id. Returning the component to the pool hands every entry back. A deep copy first does the same,
 * then acquires fresh entries that copy Guid and EntityId.
 */
using BravoNor.Engine;
using System.Collections.Generic;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Components
{
	public class OrderedCardPool : Component, Poolable, DeepCopyable
	{
		public readonly List<CardPoolEntry> Entries = new List<CardPoolEntry>();

		/// <summary>
		/// When the pool is empty this returns the shared NullInstance, whose fields are -1,
		/// instead of null. Callers should check for that sentinel, not for null.
		/// </summary>
		public CardPoolEntry GetNextCard()
		{
			if (Entries.Count <= 0)
			{ // card pool is empty
				return CardPoolEntry.NullInstance;
			}
			else
			{
				return Entries[0];
			}
		}

		/// <summary>
		/// A linear scan that stops at the first entry whose EntityId matches.
		/// </summary>
		public bool ContainsCardEntity(int entityId)
		{
			for (int i=0; i<Entries.Count; i++)
			{
				if (Entries[i].EntityId == entityId)
				{
					return true;
				}
			}
			return false;
		}
		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			for (int i = 0; i < Entries.Count; i++)
			{
				instanceManager.Return(Entries[i]);
			}
			Entries.Clear();
		}

		/// <summary>
		/// Returning the existing entries first makes the copy a replacement, not an append.
		/// </summary>
		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			HandleReturnToPool(instanceManager);
			CopyPoolEntries(source,instanceManager);
		}

		private void CopyPoolEntries(object source, InstanceManager instanceManager)
		{
			var sourcePoolEntries = ((OrderedCardPool)source).Entries;
			for (int i=0;i<sourcePoolEntries.Count; i++)
			{
				CopyEntry(sourcePoolEntries[i], instanceManager);
			}
		}

		/// <summary>
		/// Copies the fields by hand into a newly acquired entry, so the two pools never share
		/// entry objects.
		/// </summary>
		private void CopyEntry(CardPoolEntry otherEntry, InstanceManager instanceManager)
		{
			CardPoolEntry newEntry = instanceManager.Acquire<CardPoolEntry>();
			newEntry.EntityId = otherEntry.EntityId;
			newEntry.Guid = otherEntry.Guid;
			Entries.Add(newEntry);
		}

	}
}
