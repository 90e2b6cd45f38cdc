/*
 * Marker Record with no fields of its own, tagged MulliganPhaseStart.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class MulliganPhaseStartRecord : Record
	{
		public MulliganPhaseStartRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.MulliganPhaseStart;
		}
	}
}
