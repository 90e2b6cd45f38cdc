/*
 * Measures time per frame. Each Tick after the first reads the stopwatch, scales the reading by
 * timeScale, optionally caps it at maxDelta, adds it to TotalSeconds and restarts the stopwatch.
 * The first Tick only starts timing, and Reset makes the next Tick a starting tick again.
 */
namespace BravoNor.Utilities
{
    public class HighResFrameTimerImpl : HighResFrameTimer
    {
        private readonly HighResTimer Stopwatch;
        private bool Started;

        public double TotalSeconds { get; private set; }
        public double FrameTime { get; private set; }

        public HighResFrameTimerImpl(HighResTimer highResTimer)
        {
            Stopwatch = highResTimer;
        }

        public void Tick(float timeScale, float maxDelta)
        {
            if (!Started)
            {
                Stopwatch.Start();

                TotalSeconds = 0;
                FrameTime = 0;

                Started = true;

                return;
            }

            var frameTime = Stopwatch.ElapsedSeconds * timeScale;

            // A maxDelta of zero or less disables the cap; for example, 0.5 s elapsed with
            // timeScale 1 and maxDelta 0.1 gives a FrameTime of 0.1.
            if (maxDelta > 0)
            {
                frameTime = frameTime > maxDelta ? maxDelta : frameTime;
            }

            FrameTime = frameTime;
            TotalSeconds += FrameTime;

            Stopwatch.Reset();
            Stopwatch.Start();
        }

        public void Reset()
        {
            Stopwatch.Stop();

            TotalSeconds = 0;
            FrameTime = 0;

            Started = false;
        }
    }
}
