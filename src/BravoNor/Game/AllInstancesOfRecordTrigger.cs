/*
 * Trigger that fires on every record whose type equals the configurable RecordType field, again
 * and again, since it keeps no fired state.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class AllInstancesOfRecordTrigger : GameEventTrigger
	{
		public RecordType RecordType;

		public AllInstancesOfRecordTrigger ()
		{
		}

		public bool IsInterestedInThis (RecordType recordType)
		{
			return recordType == RecordType;
		}

		public bool ShouldTrigger (Record record)
		{
			return true;
		}

		public void HandleWasTriggered()
		{
		}
	}
}
