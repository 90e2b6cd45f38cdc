/*
 * Mutable DebugConfig whose settings are plain auto-properties. Each starts at its type default,
 * false or 0, until a debug menu entry sets it. NoCheatsConfig returns those same defaults from
 * its getters, but its setters throw.
 */
using BravoNor.Application;

namespace BravoNor.Cheats
{
    public class CheatsConfig : DebugConfig
    {
        public CheatsConfig ()
        {
        }

        public bool PerformanceMetricsVisible { get; set;}

		public bool AlwaysShowReturnToHqButtonOnYouWonSummary { get; set; }

		public bool AlwaysUseCheatsPurchaseFlowForCashPurchases { get; set; }

		/// <summary>
		/// The Performance load delay menu reads and writes this value, offering 0, 0.5, 1 and 3.
		/// </summary>
		public float AsyncLoadingDelayAmount { get; set; }

        public bool UseCheatsPurchaseFlow { get; set; }

        public bool DraperClientTestAttribute { get; set; }

        public bool ShowOldSplashScreen { get; set; }

        public bool CopernicusFullThrottle { get; set; }

        public bool ForceRankedPvpRewardsMoments { get; set; }

        public bool UseFakeRankUpRewards { get; set; }

        public bool UseFakeTierUpRewards { get; set; }

        public int FakeGemRewardAmount { get; set; }

        public bool UseFasterAbilityAnimations { get; set; }

        public int ForcedPvpPollingRetries { get; set; }

        public int ForcedPvpSendingRetries { get; set; }

        public bool UseSpeedyDumbAI { get; set; }

        public bool UseSlowBrilliantAI { get; set; }

        public float FakePvpLatencyTimeInMilliseconds { get; set; }

        public long ScheduledEventsCurrentTimeOffset { get; set; }

        public long DailyBattlesCurrentTimeOffset { get; set; }

        public bool UseFakeAdRewardPoller { get; set; }

        public bool UseHackedSuperpowerCards { get; set; }

        public bool UseDebugDailyBattleProgress { get; set; }
    }
}
