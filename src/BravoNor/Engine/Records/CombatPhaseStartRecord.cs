/*
 * Marker Record with no fields of its own, tagged with CombatStart.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class CombatPhaseStartRecord : Record
	{
		public CombatPhaseStartRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.CombatStart;
		}
	}
}
