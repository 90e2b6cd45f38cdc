/*
 * Pairs a parameterless signal with a command that empties the quest progress record history.
 */
using strange.extensions.command.impl;

namespace BravoNor.Quests
{
	public class ClearQuestRecordHistorySignal : strange.extensions.signal.impl.Signal
	{}

	public class ClearQuestRecordHistoryCommand : Command
	{
		public ClearQuestRecordHistoryCommand()
		{
		}

		[Inject]
		public QuestProgressRecordHistory QuestProgressRecordHistory { private get; set; }

		public override void Execute()
		{
			QuestProgressRecordHistory.Clear();
		}
	}
}
