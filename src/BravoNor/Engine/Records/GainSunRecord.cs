/*
 * EffectRecord tagged GainSun that keeps the applied increment and the attempted increment under
 * separate keys, alongside the available sun total, so a reader can compare the two.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class GainSunRecord : EffectRecord
	{
		public GainSunRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.GainSun;
		}

		public int AmountIncremented
		{
			get { return GetInt(RecordKey.AmountIncremented); }
			set { this.SetValue(RecordKey.AmountIncremented, value); }
		}

		public int AvailableSun
		{
			get { return GetInt(RecordKey.AvailableSun); }
			set { this.SetValue(RecordKey.AvailableSun, value); }
		}

		public int AttemptedAmountIncremented
		{
			get { return GetInt(RecordKey.AttemptedAmountIncremented); }
			set { this.SetValue(RecordKey.AttemptedAmountIncremented, value); }
		}
	}
}
