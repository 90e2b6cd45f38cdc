namespace BravoNor.Utilities
{
    // In order to respect Time.timeScale on the game loop,
    // we need to be able to tick time into the game loop timers.
    //
    // Because time is deterministic in the game, and independent of
    // realtime, ticking the game loop timers requires that we tick the
    // the time in the timer appropriately.
    //
    // This interface is used to move Time.deltaTime into the GameLoop.
    //
    public interface HighResFrameTimer
    {
        /// <summary>
        /// maxDelta caps a single tick so a long frame such as a resume does not jump the game loop
        /// ahead; the delta is scaled by timeScale.
        /// </summary>
        void Tick(float timeScale, float maxDelta);
        void Reset();
        /// <summary>
        /// Accumulated scaled time, independent of real time.
        /// </summary>
        double TotalSeconds { get; }
        double FrameTime { get; }
    }
}
