/*
 * DebugConfig whose settings are fixed off. Every getter returns false or zero, and every setter
 * throws InvalidOperationException, so nothing in this class can turn a cheat on. Code that writes
 * a setting, such as the metrics toggle, fails at the write when this config is the one injected,
 * so such writes must only run where a writable config is bound.
 */
using System;
using BravoNor.Application;

namespace BravoNor.Cheats
{
    public class NoCheatsConfig : DebugConfig
    {
        public NoCheatsConfig ()
        {
        }

        /// <summary>
        /// Each getter returns what a fresh CheatsConfig holds before any setter runs, so reads
        /// behave the same under either config until a cheat is set.
        /// </summary>
        public bool PerformanceMetricsVisible 
		{ 
			get { return false; } 
			// Throwing instead of ignoring the write makes an attempt to change a setting fail
			// visibly rather than silently keeping the default.
			set { throw new InvalidOperationException("NoCheatsAllowed"); }
		}

		public bool AlwaysShowReturnToHqButtonOnYouWonSummary 
		{ 
			get { return false; } 
			set { throw new InvalidOperationException("NoCheatsAllowed"); }
		}

		public float AsyncLoadingDelayAmount 
		{
			// Returns 0, the same as the first load delay the Performance menu offers.
			get { return 0f; } 
			set { throw new InvalidOperationException("NoCheatsAllowed"); }
		}

        public bool UseCheatsPurchaseFlow 
        {
            get { return false; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

		public bool AlwaysUseCheatsPurchaseFlowForCashPurchases 
		{
			get { return false; }
			set { throw new InvalidOperationException("NoCheatsAllowed"); }
		}

        public bool DraperClientTestAttribute 
        {
            get { return false; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        public bool ShowOldSplashScreen 
        {
            get { return false; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        public bool CopernicusFullThrottle 
        {
            get { return false; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        public bool ForceRankedPvpRewardsMoments 
        {
            get { return false; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        public bool UseFakeRankUpRewards 
        {
            get { return false; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        public bool UseFakeTierUpRewards
        {
            get { return false; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        public int FakeGemRewardAmount
        {
            get { return 0; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        public bool UseFasterAbilityAnimations
        {
            get { return false; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        public int ForcedPvpPollingRetries
        {
            get { return 0; }
            // This setter and the next use the property name as the exception message instead of
            // NoCheatsAllowed, so code that matches on the message must accept both forms.
            set { throw new InvalidOperationException("ForcedPvpPollingRetries"); }
        }

        public int ForcedPvpSendingRetries
        {
            get { return 0; }
            set { throw new InvalidOperationException("ForcedPvpSendingRetries"); }
        }

        public bool UseSpeedyDumbAI
        {
            get { return false; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        public bool UseSlowBrilliantAI
        {
            get { return false; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        /// <summary>
        /// Float and long settings read 0 as well, so every numeric setting reads as zero here.
        /// </summary>
        public float FakePvpLatencyTimeInMilliseconds
        {
            get { return 0; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        public long ScheduledEventsCurrentTimeOffset
        {
            get { return 0; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        public long DailyBattlesCurrentTimeOffset
        {
            get { return 0; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        /// <summary>
        /// Each remaining setting follows the same pattern: the getter returns false and the setter
        /// throws.
        /// </summary>
        public bool UseFakeAdRewardPoller 
        {
            get { return false; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        public bool UseHackedSuperpowerCards 
        {
            get { return false; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }

        public bool UseDebugDailyBattleProgress
        {
            get { return false; }
            set { throw new InvalidOperationException("NoCheatsAllowed"); }
        }
    }
}
