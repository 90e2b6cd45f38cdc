/*
 * Debug settings as readable and writable properties covering the purchase flow, AI, PvP retries
 * and latency, fake rewards, time offsets and animation speed, plus a query for resident memory
 * usage as a long.
 */
using UnityEngine;

namespace BravoNor.Cheats
{
	public interface DebugConfig
	{
		bool PerformanceMetricsVisible { get; set; }
		bool AlwaysShowReturnToHqButtonOnYouWonSummary { get; set; }
		float AsyncLoadingDelayAmount { get; set; }
		bool UseCheatsPurchaseFlow { get; set; }
		bool AlwaysUseCheatsPurchaseFlowForCashPurchases { get; set; }
		bool DraperClientTestAttribute { get; set; }
		bool ShowOldSplashScreen { get; set; }
		bool CopernicusFullThrottle { get; set; }
		bool ForceRankedPvpRewardsMoments { get; set; }
		bool UseFakeRankUpRewards { get; set; }
		bool UseFakeTierUpRewards { get; set; }
		int FakeGemRewardAmount { get; set; }
		bool UseFasterAbilityAnimations { get; set; }
		/// <summary>
		/// The retry counts are plain ints, so the interface itself also allows negative values.
		/// </summary>
		int ForcedPvpPollingRetries { get; set; }
		int ForcedPvpSendingRetries { get; set; }
		/// <summary>
		/// UseSpeedyDumbAI and UseSlowBrilliantAI are separate flags, and nothing here stops both
		/// from being true at once.
		/// </summary>
		bool UseSpeedyDumbAI { get; set; }
		bool UseSlowBrilliantAI { get; set; }
		float FakePvpLatencyTimeInMilliseconds { get; set; }
		long ScheduledEventsCurrentTimeOffset { get; set; }
		long DailyBattlesCurrentTimeOffset { get; set; }
		bool UseFakeAdRewardPoller { get; set; }
		bool UseHackedSuperpowerCards { get; set; }
		bool UseDebugDailyBattleProgress { get; set; }
	}

	public interface CheatPerformanceMemory
	{
		long GetResidentMemoryUsage();
	}
}
