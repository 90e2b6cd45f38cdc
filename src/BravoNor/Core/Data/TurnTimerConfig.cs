/*
 * Timer settings stored as longs. PhaseTime keeps separate values for the local player and the
 * opponent. TurnTimerConfig holds three single waits and one PhaseTime per phase. Those PhaseTime
 * fields are null unless assigned, so calling GetTime needs them set first.
 */
#pragma warning disable 649

using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Core.Data
{
    [System.Serializable]
    public class PhaseTime
    {
        public long LocalTime;
        public long OpponentTime;

        /// <summary>
        /// Returns LocalTime when the flag is true, otherwise OpponentTime.
        /// </summary>
        public long GetTime(bool isForLocalPlayer)
        {
            return isForLocalPlayer ? LocalTime : OpponentTime;
        }
    }

    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    [System.Serializable]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class TurnTimerConfig
    {
        public long TimeToWaitForOpponent;
        public long WaitForOpponentSpinnerDelay;
        public long EffectExtensionTime;

        public PhaseTime PlantMainPhaseTime;
        public PhaseTime ZombieMainPhaseTime;
        public PhaseTime ZombieSurprisePhaseTime;
        public PhaseTime SelectTargetTime;
        public PhaseTime SuperblockTime;
        public PhaseTime MulliganPhaseTime;
    }
}
