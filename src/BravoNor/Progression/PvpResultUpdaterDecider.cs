/*
 * Chooses which post-match PvP update to run from the match result and the current PvP mode, and
 * returns it as an IExecutable for the caller to run. In ranked mode, wins and losses each map to
 * their own updater. Any other mode gets the unranked win updater only for a win while the
 * server-authoritative PvP toggle is off. Every other case gets a fresh NullExecutable.
 */
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Progression
{
    public class PvpResultUpdaterDecider
    {
        [Inject]
        public RankedWinPvpDataUpdater RankedWinUpdater { private get; set; }

        [Inject]
        public RankedLossPvpDataUpdater RankedLossUpdater { private get; set; }

        [Inject]
        public UnrankedWinPvpDataUpdater UnrankedWinUpdater { private get; set; }

        [Inject]
        public ThrottleLookup ThrottleLookup { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        public virtual IExecutable Decide(MatchResult result)
        {
            return PvpModel.Mode == Engine.PvpMode.Ranked ? GetRankedUpdater(result) : GetCasualUpdater(result);
        }

        private IExecutable GetCasualUpdater(MatchResult result)
        {
            var shouldUseUnrankedWinUpdater = ShouldUseUnrankedWinUpdater(result);
            return shouldUseUnrankedWinUpdater ? UnrankedWinUpdater : (IExecutable) new NullExecutable();
        }

        private bool ShouldUseUnrankedWinUpdater(MatchResult result)
        {
            // With the toggle on, a casual win posts nothing from the client side.
            var useServerAuthPvP = ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.ServerAuthoritativePvp);
            return !useServerAuthPvP && result == MatchResult.Win;
        }

        private IExecutable GetRankedUpdater(MatchResult result)
        {
            switch (result)
            {
                case MatchResult.Win:
                    return RankedWinUpdater;
                case MatchResult.Loss:
                    return RankedLossUpdater;
                default:
                    return new NullExecutable();
            }
        }
    }
}
