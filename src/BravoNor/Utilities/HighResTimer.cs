/*
 * Stopwatch-style timer with start, stop, reset, and elapsed milliseconds and seconds.
 */
namespace BravoNor.Utilities
{
    public interface HighResTimer
    {
        void Start();
        void Stop();
        void Reset();
        long ElapsedMilliseconds { get; }
        double ElapsedSeconds { get; }
    }
}
