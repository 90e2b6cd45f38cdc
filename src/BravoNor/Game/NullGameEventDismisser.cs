/*
 * Dismisser whose start and stop do nothing, so it never dispatches DismissSignal itself.
 */
namespace BravoNor.Game
{
	public class NullGameEventDismisser : GameEventDismisser
	{
		public NullGameEventDismisser ()
		{
		}

		public override void StartWaitingForDismissal () {}
		public override void StopWaitingForDismissal () {}
	}
}
