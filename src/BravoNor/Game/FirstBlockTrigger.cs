/*
 * Fires on the first block record only; HandleWasTriggered sets a flag that makes every later
 * ShouldTrigger return false.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class FirstBlockTrigger : GameEventTrigger
	{
		bool HasTriggered;

		public FirstBlockTrigger ()
		{
		}

		public bool IsInterestedInThis (RecordType recordType)
		{
			return recordType == RecordType.Block;
		}

		public bool ShouldTrigger (Record record)
		{
			return !HasTriggered;
		}

		public void HandleWasTriggered()
		{
			HasTriggered = true;
		}
	}
}
