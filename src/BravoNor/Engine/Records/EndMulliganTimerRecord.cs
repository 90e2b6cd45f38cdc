/*
 * Marker Record with no fields of its own, tagged EndMulliganTimer.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class EndMulliganTimerRecord : Record
	{
		public EndMulliganTimerRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.EndMulliganTimer;
		}
	}
}
