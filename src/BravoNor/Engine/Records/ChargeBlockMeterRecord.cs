/*
 * EffectRecord tagged ChargeBlockMeterRecord holding a meter value and a charge amount; both are
 * plain numbers stored under their own keys and read back with GetEntityId.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class ChargeBlockMeterRecord : EffectRecord
	{
		public ChargeBlockMeterRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.ChargeBlockMeterRecord;
		}

		public int BlockMeterValue
		{
			get { return GetEntityId(RecordKey.BlockMeterValue); }
			set { this.SetValue(RecordKey.BlockMeterValue, value); }
		}

		public int ChargeAmount
		{
			get { return GetEntityId(RecordKey.ChargeAmount); }
			set { this.SetValue(RecordKey.ChargeAmount, value); }
		}
	}
}
