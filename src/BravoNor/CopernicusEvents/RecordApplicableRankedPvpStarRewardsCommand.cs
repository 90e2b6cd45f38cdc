/*
 * Records ranked PvP star rewards into the shared PvP metrics data. Execute decides whether the
 * game qualifies. It then builds a StarRewardsCalculator from the current and previous rank
 * profile data. The calculator goes, with the holder's PvP event data and the current mode, to a
 * PvpStarRewardsRecorder, which writes the values and dispatches
 * RankedPvpStarsEarnedRecordedSignal.
 */
namespace BravoNor.CopernicusEvents
{
    using Application;
    public class RecordApplicableRankedPvpStarRewardsCommand : HeroesCommand
    {
        [Inject]
        public RankedPvpStarsEarnedRecordedSignal RankedPvpStarsEarnedRecordedSignal
        {
            private get;
            set;
        }

        [Inject]
        public BravoNor.PVP.PvpRankViewDataProvider PvpRankViewDataProvider
        {
            private get;
            set;
        }

        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder
        {
            private get;
            set;
        }

        [Inject]
        public Multiplayer.Networking.PvpModel PvpModel
        {
            private get;
            set;
        }

        [Inject]
        public Cheats.DebugConfig DebugConfig
        {
            private get;
            set;
        }

        [Inject]
        public MatchType MatchType
        {
            private get;
            set;
        }

        [Inject]
        public Engine.ChannelLogger ChannelLogger
        {
            private get;
            set;
        }

        public override void Execute()
        {
            // The debug flag forces recording even outside PvP or in non-ranked modes. Otherwise
            // the match must be PvP and the model's mode must be Ranked.
            if (DebugConfig.ForceRankedPvpRewardsMoments || (MatchType.IsPvp() && PvpModel.Mode == Engine.PvpMode.Ranked))
            {
                RecordPvpAndStarRewardMetrics();
            }
        }

        private void RecordPvpAndStarRewardMetrics()
        {
            // Any exception while reading profile data or recording is logged as a warning with
            // only its message and is not rethrown. A step that throws before the dispatch leaves
            // the signal undispatched.
            try
            {
                ChannelLogger.LogVerbose("METRICS",
                           "WinGameWebResponseReceivedSignal received. Recording PvP star rewards metrics.");

                PVP.PvpRankProfileData currentData = PvpRankViewDataProvider.GetCurrentProfileData();
                PVP.PvpRankProfileData previousData = PvpRankViewDataProvider.GetPreviousProfileData();

                GameOver.StarRewardsCalculator starRewardsCalculator =
                    new GameOver.StarRewardsCalculator(currentData, previousData);

                PvpStarRewardsRecorder pvpRecordsRecorder =
                    new PvpStarRewardsRecorder(
                    CopernicusGameplayEventDataHolder.PvpGameplayEventData, PvpModel.Mode, starRewardsCalculator,
                    ChannelLogger, RankedPvpStarsEarnedRecordedSignal);

                pvpRecordsRecorder.Record();
            }
            catch (System.Exception ex)
            {
                ChannelLogger.LogWarning("METRICS", ex.Message);
            }
        }
    }
}
