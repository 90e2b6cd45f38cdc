/*
 * Marker EffectRecord with no extra fields, tagged EndInterruptTimer.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class EndInterruptTimerRecord : EffectRecord
	{
		public EndInterruptTimerRecord() : base()
		{
			RecordType = RecordType.EndInterruptTimer;
		}
	}
}
