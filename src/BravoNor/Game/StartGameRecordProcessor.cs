using BravoNor.Engine.Records;

namespace BravoNor.Game
{
	/// <summary>
	/// The game has started in the rules; the match state machine is told.
	/// </summary>
	public class StartGameRecordProcessor
	{
		[Inject]
		public PvpStateMachine PvpStateMachine { private get; set; }

		public void ProcessRecord(StartGameRecord record)
		{
			PvpStateMachine.Event(PvpEvent.StartGame);
		}
	}
}
