/*
 * Marker EffectRecord with no extra fields, tagged FrenzyAttack.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class FrenzyAttackRecord : EffectRecord
	{
		public FrenzyAttackRecord() : base()
		{
			RecordType = RecordType.FrenzyAttack;
		}
	}
}
