/*
 * Marker EffectRecord with no extra fields, tagged ExtraAttack.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class ExtraAttackRecord : EffectRecord
	{
		public ExtraAttackRecord() : base()
		{
			RecordType = RecordType.ExtraAttack;
		}
	}
}
