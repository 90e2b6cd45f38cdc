/*
 * Trigger contract: filter by record type, test a record, and react when triggered.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public interface GameEventTrigger
	{
		bool IsInterestedInThis(RecordType recordType);

		bool ShouldTrigger(Record record);

		void HandleWasTriggered();
	}
}
