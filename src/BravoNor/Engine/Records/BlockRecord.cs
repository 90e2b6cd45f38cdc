/*
 * EffectRecord tagged Block that adds a damage amount, a count of blocks remaining, a lane id and
 * a hero-death flag, each kept in the base record under its own RecordKey.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	/// <summary>
	/// Record that represents a Block effect.
	/// </summary>
	public class BlockRecord : EffectRecord
	{
		public BlockRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.Block;
		}

		public int DamageAmount
		{
			get { return GetInt(RecordKey.DamageAmount); }
			set { this.SetValue(RecordKey.DamageAmount, value); }
		}

		public int BlocksRemaining
		{
			get { return GetInt(RecordKey.BlocksRemaining); }
			set { this.SetValue(RecordKey.BlocksRemaining, value); }
		}

		public int LaneId {
			get { return GetEntityId(RecordKey.LaneId); }
			set { this.SetValue(RecordKey.LaneId, value); }
		}

		/// <summary>
		/// Read through GetBool, the same way as the property of the same name on DamageRecord.
		/// </summary>
		public bool WillKillHero
		{
			get { return GetBool(RecordKey.WillKillHero); }
			set { this.SetValue(RecordKey.WillKillHero, value); }
		}
	}
}
