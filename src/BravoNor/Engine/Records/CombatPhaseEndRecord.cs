/*
 * Marker Record with no fields of its own, tagged with CombatEnd.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class CombatPhaseEndRecord : Record
	{
		public CombatPhaseEndRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.CombatEnd;
		}
	}
}
