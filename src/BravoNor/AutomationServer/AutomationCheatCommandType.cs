/*
 * Names the cheat commands in the automation server namespace, covering game outcome and speed,
 * profile and inventory changes, unlocks, purchase flow switches and diagnostics. Values are
 * implicit and count up from 0 in declaration order, so inserting or reordering a member changes
 * the numbers of every member after it.
 */
namespace BravoNor.AutomationServer
{
	public enum AutomationCheatCommandType
	{
		PerformanceMetrics,
		PlayAutomatedGame,
		WinGame,
		LoseGame,
		ResetProfile,
		SpeedUpGame,
		ResetGameSpeed,
		EnableAutoPlay,
		DisableAutoPlay,
		EnableAlwaysShowReturnToHqButton,
		JumpToNode,
		DeviceInfo,
		StartContinuousScreenshots,
		StopContinuousScreenshots,
		GameDebugInfo,
		AddCardToInventory,
		AddGems,
		AddHeroesToInventory,
		AllowCashPurchases,
		UseCheatsPurchaseFlow,
		SkipTutorials,
		UnlockAllHeroes,
		SetGamesCompletedAsPlants,
		SetGamesCompletedAsZombies,
		UnlockZombieHq,
		GetRandomSeed,
		ResetGame,
		AddGemQuest,
		UnlockAllSilverCards,
		GetBundlesUsed,
		LimitFps,
		SetLogLevel,
		TurnOffIncentivizedAds
	}
}
