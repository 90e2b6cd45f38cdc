/*
 * Holds three caller-supplied signals and dispatches one per method, so the narrative state
 * machine can report start, tap-to-skip and completion without owning the signals.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Common
{
    public class NarrativeNotifier
    {
        private readonly Signal DoneSignal;
        private readonly Signal TapToSkipSignal;
        private readonly Signal StartSignal;

        /// <summary>
        /// The parameter order is done, tap-to-skip, start; passing them in a different order would
        /// fire the wrong signal.
        /// </summary>
        public NarrativeNotifier(Signal doneSignal, Signal tapToSkipSignal, Signal startSignal)
        {
            DoneSignal = doneSignal;
            TapToSkipSignal = tapToSkipSignal;
            StartSignal = startSignal;
        }

        public void SendStartNotification()
        {
            StartSignal.Dispatch();
        }

        public void SendDoneNotification()
        {
            DoneSignal.Dispatch();
        }

        public void SendTapToSkipNotification()
        {
            TapToSkipSignal.Dispatch();
        }
    }
}
