/*
 * Returns the injected PvP updater when MatchType.IsPvp() is true and the PvE updater otherwise;
 * the injected instances themselves are returned, not new ones per call.
 */
using BravoNor;
using strange.extensions.injector;

namespace BravoNor.Draper
{
    public class ConsecutiveWinLossUpdaterFactory
    {
        [Inject]
        public MatchType MatchType { private get; set; }
        [Inject]
        public PveWinLossUpdater PveWinLossUpdater { private get; set; }
        [Inject]
        public PvpWinLossUpdater PvpWinLossUpdater { private get; set; }

        public virtual ConsecutiveWinLossUpdaterInterface CreateConsecutiveWinLossUpdater()
        {
            if (MatchType.IsPvp())
            {
                return PvpWinLossUpdater;
            }

            return PveWinLossUpdater;
        }
    }
}
