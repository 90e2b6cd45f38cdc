/*
 * Writes the PvP game mode and the total stars earned into the event data object it was given,
 * logs both, then dispatches a signal. The object is written directly, not through a copy. When
 * the holder's PvpGameplayEventData is passed, as the ranked record command does, the change is
 * visible to everything that reads the holder.
 */
using BravoNor.Engine;
using BravoNor.GameOver;

namespace BravoNor.CopernicusEvents
{
    public class PvpStarRewardsRecorder : IPvpStarRewardsRecorder
    {
        private readonly CopernicusPvpGameplayEventData CopernicusPvpGameplayEventData;
        private readonly PvpMode PvpGameMode;
        private readonly IStarRewardsCalculator StarRewardsCalculator;
        private readonly ChannelLogger ChannelLogger;
        private readonly RankedPvpStarsEarnedRecordedSignal RankedPvpStarsEarnedRecordedSignal;

        public PvpStarRewardsRecorder(
            CopernicusPvpGameplayEventData copernicusPvpGameplayEventData,
            PvpMode pvpMode,
            IStarRewardsCalculator starRewardsCalculator,
            ChannelLogger logger,
            RankedPvpStarsEarnedRecordedSignal recordSignal)
        {
            CopernicusPvpGameplayEventData = copernicusPvpGameplayEventData;
            PvpGameMode = pvpMode;
            StarRewardsCalculator = starRewardsCalculator;
            ChannelLogger = logger;
            RankedPvpStarsEarnedRecordedSignal = recordSignal;
        }

        public void Record()
        {
            CopernicusPvpGameplayEventData.PvpGameMode = PvpGameMode;
            // Total stars are the regular gain plus the streak gain. For example, 2 regular stars
            // and 1 streak star record 3.
            CopernicusPvpGameplayEventData.StarsEarned = StarRewardsCalculator.StarsToGain + StarRewardsCalculator.StreakStarsToGain;

            ChannelLogger.LogDebug("METRICS",
                                              $"Recording PvP Star Reward data, GameMode = {PvpGameMode}, StarsEarned = {CopernicusPvpGameplayEventData.StarsEarned}");

            // Dispatched only after both fields are set, so listeners see the recorded values.
            RankedPvpStarsEarnedRecordedSignal.Dispatch();
        }
    }
}
