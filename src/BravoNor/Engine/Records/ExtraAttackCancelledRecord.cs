/*
 * Marker EffectRecord with no extra fields, tagged ExtraAttackCancelled.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class ExtraAttackCancelledRecord : EffectRecord
	{
		public ExtraAttackCancelledRecord() : base()
		{
			RecordType = RecordType.ExtraAttackCancelled;
		}
	}
}
