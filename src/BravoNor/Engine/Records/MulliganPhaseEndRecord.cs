/*
 * Marker Record with no fields of its own, tagged MulliganPhaseEnd.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class MulliganPhaseEndRecord : Record
	{
		public MulliganPhaseEndRecord() : base ()
		{
			RecordType = BravoNor.Engine.RecordType.MulliganPhaseEnd;
		}
	}
}
