/*
 * Defines a serializable table of entries, each an RngWeight and a ChargeAmount, and the
 * SuperBlocker component that holds such a table along with a health threshold, a meter value and
 * a meter maximum. The Clone methods build new entry objects, so a copied table can be edited
 * without touching the original. The component holds its table by reference: pooling sets it to
 * null, and a deep copy clones the source's table.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Engine.Components
{

	[Serializable]
	public class SuperBlockTableEntry
	{
		public int RngWeight;
		public int ChargeAmount;

		/// <summary>
		/// Manual deep copy.
		/// </summary>
		public SuperBlockTableEntry Clone()
		{
			return new SuperBlockTableEntry() { RngWeight = RngWeight, ChargeAmount = ChargeAmount };
		}
	}

	[Serializable]
	public class SuperBlockTable
	{
		public List<SuperBlockTableEntry> TableEntries = new List<SuperBlockTableEntry>();

		public SuperBlockTable Clone()
		{
			SuperBlockTable cloned = new SuperBlockTable();
			foreach(SuperBlockTableEntry entry in TableEntries)
			{
				cloned.TableEntries.Add(entry.Clone());
			}
			return cloned;
		}

		/// <summary>
		/// The probability argument is stored as RngWeight exactly as given; nothing here
		/// normalizes the weights across entries.
		/// </summary>
		public void AddEntry(int probability, int chargeAmount)
		{
			this.TableEntries.Add(new SuperBlockTableEntry { RngWeight = probability, ChargeAmount = chargeAmount });
		}
	}

	public class SuperBlocker : Component, Poolable, DeepCopyable
	{
		public const int MIN_VALUE = 0;
		public SuperBlockTable SuperBlockTable;
		public int HealthThreshold;
		public int MeterValue;
		public int MeterMax;

		public void HandleReturnToPool(InstanceManager instanceManager)
		{
			SuperBlockTable = null;
			HealthThreshold = 0;
			MeterValue = 0;
			MeterMax = 0;
		}

		public void DeepCopyFrom(object source, InstanceManager instanceManager)
		{
			// The source's table must be non-null for Clone to be called. The clone gives this
			// component its own table.
			SuperBlockTable = ((SuperBlocker)source).SuperBlockTable.Clone();
			HealthThreshold = ((SuperBlocker)source).HealthThreshold;
			MeterValue = ((SuperBlocker)source).MeterValue;
			MeterMax = ((SuperBlocker)source).MeterMax;
		}


	}
}
