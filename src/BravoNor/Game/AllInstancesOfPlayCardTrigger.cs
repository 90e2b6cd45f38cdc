/*
 * Trigger that fires on every card-play record, whether a play to lanes or a one-time effect, and
 * keeps no once-only flag.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class AllInstancesOfPlayCardTrigger : GameEventTrigger
	{
		public AllInstancesOfPlayCardTrigger ()
		{
		}

		public bool IsInterestedInThis (RecordType recordType)
		{
			return CardPlayTriggerUtility.IsCardPlayRelated (recordType);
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
