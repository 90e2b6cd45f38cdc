/*
 * States of the game over flow: the played game, win or loss, rewards, rank and tier rewards,
 * narrative, hero reward, pack opening, server wait, purchase and screen stages, and AllDone.
 */
namespace BravoNor.GameOver
{
	public enum GameOverFlowState
	{
        GamePlayed,
        GameOverScreenWonLost,
        Rewards,
        StarRewards,
        RankUpRewards,
        TierUpRewards,
        PostGameNarrative,
        FinalScreen,
        LoadingEmptyScreen,
        SwappingSoundBanks,
        ShowingHeroRewardScreen,
        RewardPackOpening,
        WaitingForServerCallsToComplete,
        DraperInterstitial,
        OneClickPurchaseFlow,
        ScreenShown,
        AllDone,
        ShowingPvpRewardFailureScreen
	}
}
