/*
 * Times screen transitions. A start signal opens one transition with a fresh GUID and the current
 * unscaled time and reports its start; an end signal reports the elapsed time and closes it. Only
 * one transition is open at a time. Initialize hooks up the signal listeners, and game readiness
 * is turned into an end signal for the GameStart screen.
 */
using Channels = BravoNor.Engine.LogChannels;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Game;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorTransitionTracker
    {
        [Inject] public ChannelLogger ChannelLogger { private get; set; }
        [Inject] public UIBehaviorTransitionStartSignal TransitionStartSignal { private get; set; }
        [Inject] public UIBehaviorTransitionEndSignal TransitionEndSignal { private get; set; }
        [Inject] public UIBehaviorTransitionTrackerReporterInterface TransitionTrackerReporter { private get; set; }
        [Inject] public TimeProvider TimeProvider { private get; set; }
        [Inject] public GuidGenerator GuidGenerator { private get; set; }
        [Inject] public GameReadySignal GameReadySignal { private get; set; }
        [Inject] public GameConfig GameConfig { private get; set; }

        /// <summary>
        /// Null when no transition is open. ReportTransitionStart sets it and ReportTransitionEnd
        /// clears it.
        /// </summary>
        UIBehaviorTransitionEvent CurrentTransition;

        public void Initialize()
        {
            TransitionStartSignal.AddListener(ReportTransitionStart);
            TransitionEndSignal.AddListener(ReportTransitionEnd);
            GameReadySignal.AddListener(OnGameStarted);
        }

        private void ReportTransitionStart(UIBehaviorTransitionTrackerScreen startScreen, string additionalInfo)
        {
            // A second start replaces the open transition after the warning, so the replaced one
            // never gets a Finish report.
            if (CurrentTransition != null)
            {
                ChannelLogger.LogWarning(Channels.METRICS,
                                       $"Attempting to start {startScreen} transition tracking while another transition tracking is in progress: {CurrentTransition.TransitionID}");
            }
            
            CurrentTransition = new UIBehaviorTransitionEvent()
            {
                TransitionID = GuidGenerator.GenerateGuid(),
                StartGameTime = TimeProvider.GetUnscaledTime(),
            };
            ChannelLogger.LogVerbose(Channels.METRICS,
                                     $"Creating and reporting Transition from screen {startScreen} with TransitionID {CurrentTransition.TransitionID}");
            TransitionTrackerReporter.ReportStartTransitionToCopernicus(CurrentTransition.TransitionID, startScreen, additionalInfo);
        }

        private void ReportTransitionEnd(UIBehaviorTransitionTrackerScreen endScreen, string additionalInfo)
        {
            // An end with nothing open is only logged at debug level and reports nothing.
            if (CurrentTransition == null)
            {
                ChannelLogger.LogDebug(Channels.METRICS, "Attempted to end tracking for the current transition but the current transition was null " + additionalInfo);
                return;
            }
            
            string transitionId = CurrentTransition.TransitionID;
            
            // The duration is the difference of two unscaled readings: a start at 12.5 and an end
            // at 15.0 give 2.5.
            float duration = TimeProvider.GetUnscaledTime() - CurrentTransition.StartGameTime;
            TransitionTrackerReporter.ReportEndTransitionToCopernicus(transitionId, endScreen, additionalInfo, duration);
            CurrentTransition = null;
        }

        /// <summary>
        /// Goes through the end signal rather than calling ReportTransitionEnd directly, so the
        /// listener added in Initialize closes the transition with the node id as its additional
        /// info.
        /// </summary>
        private void OnGameStarted()
        {
            string nodeId = GameConfig.ProgressionNode.NodeId;
            TransitionEndSignal.Dispatch(UIBehaviorTransitionTrackerScreen.GameStart, nodeId);
        }
    }
}
