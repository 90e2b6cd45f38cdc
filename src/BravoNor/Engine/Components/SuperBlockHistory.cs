/*
 * Records one boolean roll for each event id and looks it up later. Pooling clears every record.
 */
using System.Collections.Generic;

namespace BravoNor.Engine.Components
{
	public class SuperBlockHistory : Component, Poolable, DeepCopyable
	{
		public readonly Dictionary<int,bool> Rolls = new Dictionary<int, bool>();

		public bool HasRolled(int eventId)
		{
			return Rolls.ContainsKey(eventId);
		}
		/// <summary>
		/// Dictionary.Add throws ArgumentException when the event id already has a roll, so callers
		/// should check HasRolled first.
		/// </summary>
		public void RecordRoll(int eventId, bool roll)
		{
			Rolls.Add(eventId, roll);
		}

		/// <summary>
		/// Throws SuperblockHistoryException for an unknown id instead of the dictionary's
		/// KeyNotFoundException.
		/// </summary>
		public bool GetRoll(int eventId)
		{
			if (!HasRolled(eventId))
			{
				throw new SuperblockHistoryException(eventId);
			}
			return Rolls[eventId];
		}

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			Rolls.Clear();
		}

		/// <summary>
		/// Assigning through the indexer overwrites ids already present and keeps ids the source
		/// lacks, so this merges rather than replaces.
		/// </summary>
		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			SuperBlockHistory otherComponent = (SuperBlockHistory)source;
			foreach (int id in otherComponent.Rolls.Keys)
			{
				Rolls[id] = otherComponent.Rolls[id];
			}
		}
	}
}
