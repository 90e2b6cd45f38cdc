/*
 * Record tagged KeepSuperblock that holds a card id and a hand id; as a plain Record it has none
 * of the EffectRecord ids.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	/// <summary>
	/// Record that represents a KeepSuperblock effect.
	/// </summary>
	public class KeepSuperblockRecord : Record
	{
		public KeepSuperblockRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.KeepSuperblock;
		}
		
		public int CardId
		{
			get { return GetEntityId(RecordKey.CardId); }
			set { this.SetValue(RecordKey.CardId, value); }
		}
		
		public int HandId
		{
			get { return GetEntityId(RecordKey.HandId); }
			set { this.SetValue(RecordKey.HandId, value); }
		}
	}
}
