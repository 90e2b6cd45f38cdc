/*
 * Marker Record with no fields of its own, tagged DrawHandPhaseStart.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class DrawHandPhaseStartRecord : Record
	{
		public DrawHandPhaseStartRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.DrawHandPhaseStart;
		}
	}
}
