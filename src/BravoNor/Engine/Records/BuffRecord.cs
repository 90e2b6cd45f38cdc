/*
 * EffectRecord tagged Buff that stores a health delta, an attack delta and how long the buff
 * lasts.
 */
using BravoNor.Engine.Effects;

namespace BravoNor.Engine.Records
{
	public class BuffRecord : EffectRecord
	{
		public BuffRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.Buff;
		}

		public int HealthDelta
		{
			get { return GetInt(RecordKey.HealthDelta); }
			set { this.SetValue(RecordKey.HealthDelta, value); }
		}

		public int AttackDelta
		{
			get { return GetInt(RecordKey.AttackDelta); }
			set { this.SetValue(RecordKey.AttackDelta, value); }
		}

		public EffectDuration BuffDuration
		{
			// The second argument is the fallback given to GetValue, so an unset duration reads as
			// Permanent.
			get { return GetValue(RecordKey.BuffDuration, EffectDuration.Permanent); }
			set { this.SetValue(RecordKey.BuffDuration, value); }
		}
	}
}
