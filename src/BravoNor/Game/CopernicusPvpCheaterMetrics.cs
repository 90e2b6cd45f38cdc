/*
 * Each call to Track sends the SentInvalidPlay event through the injected match progress tracker.
 */
namespace BravoNor.Game
{
    using CopernicusEvents;
    using Multiplayer.Networking;

    public class CopernicusPvpCheaterMetrics : PvpCheaterMetrics
    {
        [Inject]
        public PvPMatchProgressTracker Tracker { private get; set; }

        public void Track()
        {
            Tracker.Send(PvPMatchProgressMetricsEvent.SentInvalidPlay);
        }
    }
}
