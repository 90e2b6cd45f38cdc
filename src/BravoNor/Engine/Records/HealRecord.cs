/*
 * EffectRecord tagged Heal; its HealAmount is kept under the HealthDelta key.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class HealRecord : EffectRecord
	{
		public HealRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.Heal;
		}

		public int HealAmount
		{
			get { return GetInt(RecordKey.HealthDelta); }
			set { this.SetValue(RecordKey.HealthDelta, value); }
		}
	}
}
