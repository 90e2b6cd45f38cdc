/*
 * Marker EffectRecord with no extra fields, tagged EndTurnTimer.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class EndTurnTimerRecord : EffectRecord
	{
		public EndTurnTimerRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.EndTurnTimer;
		}
	}
}
