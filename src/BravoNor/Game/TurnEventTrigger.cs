/*
 * Fires on every record of the configured type while history processing is on the configured turn,
 * again and again, since it keeps no fired state.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class TurnEventTrigger : GameEventTrigger
	{
		public RecordType RecordType;
		public int TurnNumber;

		public TurnEventTrigger ()
		{
		}

		[Inject]
		public HistoryProcessorModel Model { private get; set; }


		public bool IsInterestedInThis (RecordType recordType)
		{
			return recordType == RecordType;
		}

		public bool ShouldTrigger (Record record)
		{
			return Model.CurrentTurnInHistory == TurnNumber;
		}

		public void HandleWasTriggered ()
		{
		}
	}
}
