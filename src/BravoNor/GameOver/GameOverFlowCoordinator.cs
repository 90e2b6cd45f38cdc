/*
 * Coordinates the sequence of screens after a game. StartGameOverFlow begins it from a request,
 * and the Handle and Finished calls report that a screen, purchase, pack opening, quest rollup or
 * sound bank swap has completed. FinishGameOverFlow ends the sequence with a final action.
 */
namespace BravoNor.GameOver
{
	public interface GameOverFlowCoordinator
	{
		void StartGameOverFlow(GameOverCoordinationRequest request);
		void GameOverScreenFinishedAnimating();
		void RewardScreenFinished();
        void HandleStarRewardsScreenFinished();
        void HandlePvpRewardFailureScreenFinished();
		void HandleOneClickPurchaseFlowStarted();
		void HandleOneClickPurchaseFlowFinished();
		void HandlePackOpeningFinished();
		void HandleExtraScreenShown();
        void HandleExtraScreenClosed();
        void HandleQuestRollupDone();
        void FinishGameOverFlow(GameOverFlowFinalAction finalAction);
		void SoundBanksSwapped();
		GameOverCoordinationRequest GetRequest();
        void HeroRewardScreenShowed();
	}
}
