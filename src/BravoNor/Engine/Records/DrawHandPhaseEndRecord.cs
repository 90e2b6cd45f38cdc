/*
 * Marker Record with no fields of its own, tagged DrawHandPhaseEnd.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class DrawHandPhaseEndRecord : Record
	{
		public DrawHandPhaseEndRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.DrawHandPhaseEnd;
		}
	}
}
