/*
 * Drives a timer display through activation and updates with the time left and the total duration.
 */
namespace BravoNor.Game
{
    public interface TurnTimerViewAdapter {
        void Activate();
        void Deactivate();
        void UpdateTime(long timeLeft, long duration);
    }
}
