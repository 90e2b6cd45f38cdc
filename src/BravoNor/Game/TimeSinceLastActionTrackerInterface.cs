/*
 * Starts and stops tracking of the time elapsed since the last action.
 */
namespace BravoNor.Game
{
    public interface TimeSinceLastActionTrackerInterface
    {
        void StartTracking();
        void StopTracking();
    }
}
