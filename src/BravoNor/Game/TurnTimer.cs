/*
 * Countdown timer for a turn with start, stop, pause, resume and extension calls. It raises a
 * stopped signal and a completion signal that carries TurnTimerParameters, and it can be deleted
 * and looked up by id. Times are longs, and IncreaseTime takes milliseconds.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public interface TurnTimer {
        Signal OnStopped { get; }
        Signal<TurnTimerParameters> OnComplete { get; }
        long Duration { get; set; }
        bool IsMarkedForDestruction { get; }

        void Start();
        void Stop();
        void Pause();
        void Resume();
        long GetTimeRemaining();
        long GetDuration();
        bool GetIsPaused();
        void Delete();
        int GetId();
        void IncreaseTime(long millisecondsToAdd);
    }
}
