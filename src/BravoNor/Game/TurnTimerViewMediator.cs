/*
 * Listens for started turn timers and hands each one to this view only if its mulligan and
 * local-player flags match the view's.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
	public class TurnTimerViewMediator : Mediator
	{
		[Inject]
		public TurnTimerViewController View { private get; set; }

		[Inject]
		public TurnTimerStartedSignal StartSignal { private get; set; }

		public override void OnRegister()
		{
			StartSignal.AddListener(HandleTurnTimerStarted);
		}

		public override void OnRemove()
		{
			StartSignal.RemoveListener(HandleTurnTimerStarted);
		}

		private void HandleTurnTimerStarted(TurnTimerParameters timerParameters, TurnTimer timer)
		{
			if (IsForThisView(timerParameters))
			{
				View.StartObservingTimer(timer);
			}
		}

		private bool IsForThisView(TurnTimerParameters timerParameters)
		{
			// Mulligan timers go only to mulligan views, and mulligan views take only mulligan
			// timers. Otherwise the local-player flags must match; for example, a non-mulligan
			// opponent timer matches a view with both flags false.
			if (View.IsForMulligans || timerParameters.IsForMulligans)
			{
				return View.IsForMulligans == timerParameters.IsForMulligans;
			}

			return (timerParameters.IsForLocalPlayer == View.IsForLocalPlayer);
		}
	}
}
