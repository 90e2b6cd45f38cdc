/*
 * Dismisses when the end-turn signal is dispatched, whatever play type it carries; the listener is
 * added on start and removed on stop.
 */
using BravoNor.Engine.Dtos;

namespace BravoNor.Game
{
	public class TapFightButtonDismisser : GameEventDismisser
	{
		public TapFightButtonDismisser ()
		{
		}

		[Inject]
		public EndTurnSignal EndTurnSignal { private get; set; }

		public override void StartWaitingForDismissal()
		{
			EndTurnSignal.AddListener (HandleTurnEnded);
		}

		public override void StopWaitingForDismissal()
		{
			EndTurnSignal.RemoveListener (HandleTurnEnded);
		}

		void HandleTurnEnded (PlayType playType)
		{
			DismissSignal.Dispatch ();
		}
	}
}
