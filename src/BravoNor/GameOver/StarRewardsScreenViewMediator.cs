using strange.extensions.mediation.impl;
using BravoNor.Common;
using BravoNor.PVP;

namespace BravoNor.GameOver
{
	/// <summary>
	/// Plays the stars of the last ranked game, from the rank before and after it, and hands the
	/// game over flow on once the player dismisses the screen.
	/// </summary>
	public class StarRewardsScreenViewMediator : Mediator
	{
		[Inject]
		public StarRewardsScreenView View { private get; set; }

		[Inject]
		public PvpRankViewDataProvider DataProvider { private get; set; }

		[Inject]
		public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

		[Inject]
		public StarRewardsScreenVisible StarRewardsScreenVisible { private get; set; }

		public override void OnRegister()
		{
			View.DismissButtonSignal.AddOnce(HandleDismissed);
			var calculator = new StarRewardsCalculator(DataProvider.GetCurrentProfileData(), DataProvider.GetPreviousProfileData());
			View.AnimateRankUpSequence(calculator);
			StarRewardsScreenVisible.Dispatch();
		}

		public override void OnRemove()
		{
			View.DismissButtonSignal.RemoveListener(HandleDismissed);
		}

		private void HandleDismissed()
		{
			View.Hide();
			GameOverFlowCoordinator.HandleStarRewardsScreenFinished();
		}
	}
}
