/*
 * Holds the AI search settings as a Unity asset that designers edit. Each field keeps the default
 * shown here until the asset is changed.
 */
using UnityEngine;

namespace BravoNor.Game
{
    public class AiConfigurationAsset : ScriptableObject
    {
        public int MaxSimulationDepthForScoredPlays = 1;
        public int MaxSimulationDepthForScoredTargeting = 3;
        public int TurnsToFinishBeforeScoringPlays = 1;
        public int TurnsToFinishBeforeScoringTargets = 1;
        public int PlaysToLookAhead = 1;
        public bool ReserveSurpriseCards = true;
        public bool EnableDeckStripping = true;
        public float SecondsBeforeAbortingCalculation = 12.0f;
    }
}
