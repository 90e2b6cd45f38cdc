/*
 * Record with no fields of its own, tagged with the AbilityGranted record type.
 */
namespace BravoNor.Engine.Records
{
	public class AbilityGrantedRecord : Record
	{
		public AbilityGrantedRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.AbilityGranted;
		}
	}
}
