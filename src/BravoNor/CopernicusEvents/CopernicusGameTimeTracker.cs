namespace BravoNor.CopernicusEvents
{
    /// <summary>
    /// Accumulates game time across pause and resume into CommonGameplayEventData.GameTimeSeconds,
    /// using one shared stopwatch snapshot as the start of the current running interval.
    /// </summary>
    public class CopernicusGameTimeTracker : ICopernicusGameTimeTracker
    {
        [Inject]
        public Utilities.Stopwatch Stopwatch { private get; set; }

        [Inject]
        public CopernicusGameplayEventDataHolder CopernicusGameplayEventDataHolder { private get; set; }

        public void StartTracking()
        {
            //Start a new one by ensruing it starts at 0 and starting the stopwatch.
            this.CopernicusGameplayEventDataHolder.CommonGameplayEventData.GameTimeSeconds = 0;
            Stopwatch.SnapshotTime();
        }

        public void StopTracking ()
        {
            //End the stopwatch and incorporate its value into the current value.
            var commonGameplayEventData = this.CopernicusGameplayEventDataHolder.CommonGameplayEventData;
            var currentGameTimeValue = commonGameplayEventData.GameTimeSeconds;
            // A null total stays null, so clearing the holder between start and stop leaves no
            // time reported. Calling this after PauseTracking without ResumeTracking adds the
            // paused span a second time.
            commonGameplayEventData.GameTimeSeconds = currentGameTimeValue == null ? null : currentGameTimeValue + Stopwatch.GetElapsedTime();
        }

        public void PauseTracking ()
        {
            //Persist the value.
            var commonGameplayEventData = this.CopernicusGameplayEventDataHolder.CommonGameplayEventData;
            var currentGameTimeValue = commonGameplayEventData.GameTimeSeconds;
            // Each pause adds the time since the last snapshot. For example, 40 seconds, then a
            // pause, then 25 seconds more and a stop gives 65.
            commonGameplayEventData.GameTimeSeconds = currentGameTimeValue == null ? null : currentGameTimeValue + Stopwatch.GetElapsedTime();
        }

        /// <summary>
        /// Only takes a new snapshot, so time spent paused is never counted.
        /// </summary>
        public void ResumeTracking ()
        {
            //Restart the stopwatch, the value should be there.
            Stopwatch.SnapshotTime();
        }
    }
}
