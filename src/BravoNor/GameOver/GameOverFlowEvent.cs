/*
 * Events that move the game over flow between its states. They are raised as screens finish, as
 * purchase and sound bank steps start and end, as rewards, narrative and quest rollup complete,
 * when server calls finish, and when a PvP reward fails.
 */
namespace BravoNor.GameOver
{
	public enum GameOverFlowEvent
	{
        GameOverScreenFinishedAnimating,
        RewardScreenFinished,
        InterstitialDone,
        OneClickPurchaseFlowStarted,
        OneClickPurchaseFlowFinished,
        FinishGameOverFlowCalled,
        EmptyScreenLoaded,
        StartSwappingSoundBanks,
        DoneSwappingSoundBanks,
        FeatureUnlockToastShowed,
        HeroRewardScreenShowed,
        NarrativeComplete,
        ShowScreen,
        ScreenClosed,
        QuestRollupDone,
        GameWonLost,
        StarScreenFinished,
        RewardPackOpeningDone,
        ServerCallsCompleted,
        PvpRewardFailure,
        PvpRewardFailureScreenFinished
	}
}
