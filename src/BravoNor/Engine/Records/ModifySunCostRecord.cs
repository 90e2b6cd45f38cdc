/*
 * EffectRecord tagged ModifySunCost; SunCostDelta is kept under the SunCostAmount key, and
 * BuffDuration reads Permanent when unset, as in BuffRecord.
 */
using BravoNor.Engine;
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Records
{
	public class ModifySunCostRecord : EffectRecord
	{
		public ModifySunCostRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.ModifySunCost;
		}

		public int SunCostDelta
		{
			get { return GetInt(RecordKey.SunCostAmount); }
			set { this.SetValue(RecordKey.SunCostAmount, value); }
		}

		public EffectDuration BuffDuration
		{
			get { return GetValue(RecordKey.BuffDuration, EffectDuration.Permanent); }
			set { this.SetValue(RecordKey.BuffDuration, value); }
		}
	}
}
