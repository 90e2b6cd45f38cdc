/*
 * Adapts an AiConfigurationAsset to the AiConfiguration interface. Each getter forwards to the
 * matching asset field and reads it live on every call, with nothing cached. The asset field must
 * be assigned before any getter runs, or the first call dereferences null.
 */
using BravoNor.Core.AI;

namespace BravoNor.Game
{
    public class AiConfigurationFromAsset : AiConfiguration {
        public AiConfigurationAsset AiConfigurationAsset;

        public int GetMaxSimulationDepthForScoredPlays()
        {
            return AiConfigurationAsset.MaxSimulationDepthForScoredPlays;
        }

        public int GetMaxSimulationDepthForScoredTargeting()
        {
            return AiConfigurationAsset.MaxSimulationDepthForScoredTargeting;
        }

        public int GetNumberOfTurnsToFinishBeforeScoringPlays()
        {
            return AiConfigurationAsset.TurnsToFinishBeforeScoringPlays;
        }

        public int GetNumberOfTurnsToFinishBeforeScoringTargets()
        {
            return AiConfigurationAsset.TurnsToFinishBeforeScoringTargets;
        }

        public bool ReserveSurpriseCards()
        {
            return AiConfigurationAsset.ReserveSurpriseCards;
        }

        public bool IsDeckStrippingEnabled()
        {
            return AiConfigurationAsset.EnableDeckStripping;
        }

        public float GetSecondsBeforeAbortingCalculation()
        {
            return AiConfigurationAsset.SecondsBeforeAbortingCalculation;
        }

        /// <summary>
        /// The getter's name differs from the field it reads: it returns the asset's
        /// PlaysToLookAhead.
        /// </summary>
        public int GetMaxPlaysToLookAhead()
        {
            return AiConfigurationAsset.PlaysToLookAhead;
        }
    }
}
