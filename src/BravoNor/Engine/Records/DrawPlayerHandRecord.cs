/*
 * Marker Record with no fields of its own, tagged DrawPlayerHand.
 */
using BravoNor.Engine;

namespace BravoNor.Engine.Records
{
	public class DrawPlayerHandRecord : Record
	{
		public DrawPlayerHandRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.DrawPlayerHand;
		}
	}
}
