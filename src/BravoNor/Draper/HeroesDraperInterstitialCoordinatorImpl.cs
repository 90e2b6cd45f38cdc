/*
 * Coordinates loading and showing of one interstitial placement at a time through a four-state
 * machine driven by events. Load records the placement and raises LoadRequested. The feature
 * toggle can block it. RequestAds then calls the Draper client, whose callback raises
 * LoadSucceeded or LoadFailed, but only for the most recent load. ShowWhenReady, ShowIfReady and
 * PreventShowing raise events that decide whether a finished load is shown at once, on arrival, or
 * not at all. InterstitialShownCallback is shared by ShowIfReady, RequestShow and
 * ActAsIfShowCompletedWithoutClick, and Load clears it.
 */
using LanroNix.DraperClient;
using LanroNix.Utilities;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.Draper
{
    public class HeroesDraperInterstitialCoordinatorImpl : HeroesDraperInterstitialCoordinator
    {
        [Inject]
        public HeroesDraperClient Draper { private get; set; }
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }
        [Inject]
        public ThrottleLookup ThrottleLookup { private get; set; }

        /// <summary>
        /// Placement used by RequestAds and compared by PreventShowingPlacement. It is set by Load
        /// even when the feature toggle blocks the request.
        /// </summary>
        private string LastRequestedPlacementName;
        /// <summary>
        /// Counter that tags each RequestAds call, so HandleLoadCallback can tell the latest load
        /// from superseded ones.
        /// </summary>
        private int LoadCallsMade;
        /// <summary>
        /// Completion callback from ShowIfReady. It is either passed to the Draper client by
        /// RequestShow or invoked with false by ActAsIfShowCompletedWithoutClick.
        /// </summary>
        private ShowCompletedDelegate InterstitialShownCallback;

        private GenericStateMachine<InterstitialCoordinatorState, InterstitialCoordinatorEvent> InterstitialStateMachine;

        /// <summary>
        /// Marked PostConstruct so the machine is built after injection and can take the injected
        /// ChannelLogger.
        /// </summary>
        [PostConstruct]
        public void Init()
        {
            InterstitialStateMachine = BuildInterstitialStateMachine();
        }

        public InterstitialCoordinatorState GetCurrentState()
        {
            return InterstitialStateMachine.CurrentState;
        }

        /// <summary>
        /// Registers each allowed (state, event) pair with its target state and action. A
        /// LoadRequested event in any non-idle state registered here starts a fresh RequestAds,
        /// which makes older loads stale. ShowIfReadyRequested shows only from LoadedAndWaiting.
        /// From Idle or LoadingToWait it reports "no click" at once instead of waiting.
        /// </summary>
        private GenericStateMachine<InterstitialCoordinatorState, InterstitialCoordinatorEvent> BuildInterstitialStateMachine()
        {
            var stateMachine = new GenericStateMachine<InterstitialCoordinatorState, InterstitialCoordinatorEvent>
            {
                ChannelLogger = ChannelLogger,
                LogChannel = "DRAPER",
            };

            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.Idle,
                InterstitialCoordinatorEvent.LoadRequested,
                InterstitialCoordinatorState.LoadingToWait,
                RequestAds);

            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.Idle,
                InterstitialCoordinatorEvent.ShowIfReadyRequested,
                InterstitialCoordinatorState.Idle,
                ActAsIfShowCompletedWithoutClick);


            // A load that finishes with no show pending just parks in LoadedAndWaiting until a
            // show event arrives.
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToWait,
                InterstitialCoordinatorEvent.LoadSucceeded,
                InterstitialCoordinatorState.LoadedAndWaiting,
                () => { });

            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToWait,
                InterstitialCoordinatorEvent.LoadFailed,
                InterstitialCoordinatorState.Idle,
                () => { });

            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToWait,
                InterstitialCoordinatorEvent.ShowRequested,
                InterstitialCoordinatorState.LoadingToShow,
                () => { });

            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToWait,
                InterstitialCoordinatorEvent.LoadRequested,
                InterstitialCoordinatorState.LoadingToWait,
                RequestAds);

            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToWait,
                InterstitialCoordinatorEvent.ShowIfReadyRequested,
                InterstitialCoordinatorState.LoadingToWait,
                ActAsIfShowCompletedWithoutClick);

            
            // The show was requested while loading, so a successful load shows immediately and
            // returns to Idle.
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToShow,
                InterstitialCoordinatorEvent.LoadSucceeded,
                InterstitialCoordinatorState.Idle,
                RequestShow);

            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToShow,
                InterstitialCoordinatorEvent.LoadFailed,
                InterstitialCoordinatorState.Idle,
                () => { });

            // Only the pending show is cancelled. The load keeps running, and its success then
            // lands in LoadedAndWaiting.
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToShow,
                InterstitialCoordinatorEvent.DisableRequested,
                InterstitialCoordinatorState.LoadingToWait,
                () => { }); //Don't show if interstitials get disabled.

            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadingToShow,
                InterstitialCoordinatorEvent.LoadRequested,
                InterstitialCoordinatorState.LoadingToWait,
                RequestAds);

            
            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadedAndWaiting,
                InterstitialCoordinatorEvent.ShowRequested,
                InterstitialCoordinatorState.Idle,
                RequestShow);

            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadedAndWaiting,
                InterstitialCoordinatorEvent.ShowIfReadyRequested,
                InterstitialCoordinatorState.Idle,
                RequestShow);

            stateMachine.AddEventHandler(
                InterstitialCoordinatorState.LoadedAndWaiting,
                InterstitialCoordinatorEvent.LoadRequested,
                InterstitialCoordinatorState.LoadingToWait,
                RequestAds);

            return stateMachine;
        }

        /// <summary>
        /// Clearing the callback means a ShowIfReady callback from an earlier placement can never
        /// fire for this one. When the toggle is off, no event is raised, so the state machine
        /// keeps its current state.
        /// </summary>
        public void Load(string placementName)
        {
            LastRequestedPlacementName = placementName;
            InterstitialShownCallback = null;
            
            if (!ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.DraperInterstitials))
            {
                ChannelLogger.LogWarning("DRAPER", string.Format("Interstitials are disable. Requested placementName:{0}", placementName));
            }
            else
            {
                InterstitialStateMachine.Event(InterstitialCoordinatorEvent.LoadRequested);
            }
        }

        /// <summary>
        /// The call number is captured in the closure. For example, load 1 is still pending when
        /// Load is called again, making LoadCallsMade 2. Load 1's answer then carries 1, which no
        /// longer matches, so HandleLoadCallback drops it.
        /// </summary>
        private void RequestAds()
        {
            int myLoadCallNumber  = ++LoadCallsMade;

            Draper.Load(LastRequestedPlacementName, loadSucceeded => HandleLoadCallback(loadSucceeded, myLoadCallNumber));
        }

        private void HandleLoadCallback(bool loadSucceeded, int loadCallNumber)
        {
            if (loadCallNumber == LoadCallsMade)
            {
                InterstitialStateMachine.Event(loadSucceeded ? InterstitialCoordinatorEvent.LoadSucceeded : InterstitialCoordinatorEvent.LoadFailed);
            }
        }

        /// <summary>
        /// Does not touch InterstitialShownCallback, so a show triggered this way uses whatever
        /// callback is currently stored, which is null right after Load.
        /// </summary>
        public void ShowWhenReady()
        {
            ChannelLogger.LogDebug("DRAPER", string.Format("ShowWhenReady called while LastRequestedPlacementName is: {0}", LastRequestedPlacementName));
            InterstitialStateMachine.Event(InterstitialCoordinatorEvent.ShowRequested);
        }

        /// <summary>
        /// The callback is stored before the event because both handlers this event can reach read
        /// the field: RequestShow and ActAsIfShowCompletedWithoutClick.
        /// </summary>
        public void ShowIfReady(ShowCompletedDelegate adCompleteCallback = null)
        {
            ChannelLogger.LogDebug("DRAPER", string.Format("ShowIfReady called while LastRequestedPlacementName is: {0}", LastRequestedPlacementName));
            InterstitialShownCallback = adCompleteCallback;
            InterstitialStateMachine.Event(InterstitialCoordinatorEvent.ShowIfReadyRequested);
        }

        private void RequestShow()
        {
            Draper.ShowInterstitial(InterstitialShownCallback);
        }

        /// <summary>
        /// Reports a non-clicked completion to a ShowIfReady caller when no ad is ready. The
        /// callback is cleared afterwards, so it fires at most once.
        /// </summary>
        private void ActAsIfShowCompletedWithoutClick()
        {
            if (InterstitialShownCallback == null)
            {
                return;
            }
            
            InterstitialShownCallback(false);
            InterstitialShownCallback = null;
        }

        public void PreventShowing()
        {
            ChannelLogger.LogDebug("DRAPER", string.Format("PreventShowing called while LastRequestedPlacementName is: {0}", LastRequestedPlacementName));
            InterstitialStateMachine.Event(InterstitialCoordinatorEvent.DisableRequested);
        }

        /// <summary>
        /// Lets a caller cancel a pending show only for its own placement, leaving shows queued for
        /// a different, later placement alone.
        /// </summary>
        public void PreventShowingPlacement(string placementName)
        {
            ChannelLogger.LogVerbose("DRAPER", string.Format("PreventShowingPlacement({0}) called while LastRequestedPlacementName is: {1}", placementName, LastRequestedPlacementName));
            if (placementName == LastRequestedPlacementName)
            {
                PreventShowing();
            }
        }
    }
}
