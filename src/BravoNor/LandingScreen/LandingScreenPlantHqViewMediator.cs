/*
 * Connects the plant headquarters view to the app. A click dispatches a transition-start signal
 * for the landing screen with the faction name "Plants", then ShowPlantHeadQuartersSignal, the
 * same signal ReplayPveGameCommand uses to reach this headquarters.
 */
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using strange.extensions.mediation.impl;

namespace BravoNor.LandingScreen
{
    public class LandingScreenPlantHqViewMediator : Mediator
    {
        [Inject]
        public LandingScreenPlantHqView View { private get; set; }

        [Inject]
        public ShowPlantHeadQuartersSignal ShowPlantHeadQuartersSignal { private get; set; }

        [Inject]
        public UIBehaviorTransitionStartSignal TransitionStartSignal { private get; set; }

        public override void OnRegister()
        {
            View.ButtonClickedSignal.AddListener(HandleButtonClicked);
            base.OnRegister();
        
            // Registration puts the headquarters straight into its unlocked idle state without
            // checking any unlock condition.
            View.ShowPlantHeadquartersIdle();
        }

        public override void OnRemove()
        {
            // The listener added in OnRegister is removed here, keeping the view's signal from
            // calling this mediator after removal.
            View.ButtonClickedSignal.RemoveListener(HandleButtonClicked);
            base.OnRemove();
        }

        private void HandleButtonClicked()
        {
            TransitionStartSignal.Dispatch(
                    UIBehaviorTransitionTrackerScreen.LandingScreen, Engine.FactionType.Plants.ToString());

            ShowPlantHeadQuartersSignal.Dispatch();
        }
    }
}
