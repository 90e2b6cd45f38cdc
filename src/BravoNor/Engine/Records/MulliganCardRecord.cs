/*
 * Marker Record with no fields of its own, tagged MulliganCard.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class MulliganCardRecord : Record
	{
		public MulliganCardRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.MulliganCard;
		}
	}
}
