/*
 * Marker Record with no fields of its own, tagged EndMulligan.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class EndMulliganRecord : Record
	{
		public EndMulliganRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.EndMulligan;
		}
	}
}
