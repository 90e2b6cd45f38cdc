/*
 * Record with no fields of its own, tagged with the AbilityRemoved record type.
 */
namespace BravoNor.Engine.Records
{
	public class AbilityRemovedRecord : Record
	{
		public AbilityRemovedRecord() : base()
		{
			RecordType = BravoNor.Engine.RecordType.AbilityRemoved;
		}
	}
}
