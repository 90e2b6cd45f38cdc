/*
 * Runs PvP game initialization as a retained command that ends when the first of three signals
 * arrives: success releases it, while failure, or regaining focus after too long inactive, fails
 * it. Progress metrics are sent at the start, on error and on reaching pre-game. Both exit paths
 * remove all three listeners first, so a late signal can't finish the command a second time.
 */
using BravoNor.Application;
using BravoNor.Core.Utilities;
using BravoNor.Multiplayer.Networking;
using BravoNor.Game;
using BravoNor.CopernicusEvents;

namespace BravoNor.PVP
{
    public class PvpInitializeGameStateCommand : TimedCommand
    {
        [Inject]
        public PvpGameInitializer GameInitializer { private get; set; }
        [Inject]
        public PvpGameInitSuccessSignal PvpGameInitSuccessSignal { private get; set; }
        [Inject]
        public PvpGameInitFailureSignal PvpGameInitFailureSignal { private get; set; }
        [Inject]
        public GameReadySignal GameReadySignal { private get; set; }
        [Inject]
        public GameModel GameModel { private get; set; }
        [Inject]
        public PvPMatchProgressTracker PvPMatchProgressTracker { private get; set; }
        [Inject]
        public AppGainedFocusSignal GainedFocusSignal { private get; set; }
        [Inject]
        public InactiveTimeThresholdDecider InactiveTimeThresholdDecider { private get; set; }

        protected override void OnExecute()
        {
            // Keeps the command alive while initialization runs asynchronously; Release or Fail
            // ends it.
            Retain();
            PvPMatchProgressTracker.Send(PvPMatchProgressMetricsEvent.InitGameStart);
            PvpGameInitSuccessSignal.AddListener(HandeGameInitSuccess);
            PvpGameInitFailureSignal.AddListener(HandleGameInitFailed);
            GainedFocusSignal.AddListener(HandleGainedFocus);
            // The listeners are attached before initialization starts, so a result raised during
            // this call is still caught.
            GameInitializer.InitializeGame();
        }

        private void HandleGainedFocus(float timeInactive)
        {
            bool hasTimerExpired = InactiveTimeThresholdDecider.HasExceededThreshold(timeInactive);
            // Below the threshold, regaining focus changes nothing and the command keeps waiting.
            if (hasTimerExpired)
            {
                GameInitializer.CancelInit();
                // Initialization is cancelled, then the usual failure path runs with the default
                // GameError value.
                HandleGameInitFailed(default(GameError));
            }
        }

        private void HandleGameInitFailed(GameError error)
        {
            PvPMatchProgressTracker.Send(PvPMatchProgressMetricsEvent.InitGameError);
            RemoveListeners();
            // The error is stored before GameReadySignal is dispatched, so its listeners find the
            // game model already in the error state.
            GameModel.SetErrorState(error);
            GameReadySignal.Dispatch();
            Fail();
        }

        public void HandeGameInitSuccess()
        {
            PvPMatchProgressTracker.Send(PvPMatchProgressMetricsEvent.PreGame);
            RemoveListeners();
            Release();
        }

        private void RemoveListeners()
        {
            GainedFocusSignal.RemoveListener(HandleGainedFocus);
            PvpGameInitSuccessSignal.RemoveListener(HandeGameInitSuccess);
            PvpGameInitFailureSignal.RemoveListener(HandleGameInitFailed);
        }
    }
}
