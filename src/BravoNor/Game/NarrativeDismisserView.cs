/*
 * Lets the player skip a narrative cutscene and hides the cutscene on request. The view wraps the
 * CutsceneViewComponent on its own object. Dismiss ends the cutscene early only once Dismissable
 * is set, and ForceHide fires the hidden trigger. The mediator forwards every input start to
 * Dismiss and each ForceHideSignal to ForceHide. On removal it unhooks both and completes the
 * view's funnel event.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Progression;
using strange.extensions.mediation.impl;

namespace BravoNor.Game
{
    public class NarrativeDismisserView : View
    {
        public bool Dismissable;

        // Funnel event completed when the dialog is removed.
        public CopernicusFunnelEventsVersionThree FunnelEvent;

        private CutsceneViewComponent CutScene;

        protected override void Start()
        {
            // Dismiss and ForceHide use this reference, so they rely on Start having run.
            CutScene = GetComponent<CutsceneViewComponent>();
        }
        
        public void AllowDismiss()
        {
            Dismissable = true;
        }

        public void Dismiss()
        {
            // Input that arrives before AllowDismiss is ignored, unless Dismissable was set true
            // up front.
            if (Dismissable)
            {
                CutScene.YieldEarly();
            }
        }

        public void ForceHide()
        {
           CutScene.SendTrigger(AnimatorParameters.HiddenTrigger);
        }
    }

    public class NarrativeDismisserMediator : Mediator
    {
        [Inject]
        public InputNotifier Notifier { private get; set; }

        [Inject]
        public NarrativeDismisserView View { private get; set; }

        [Inject]
        public ForceHideSignal Force { private get; set; }

        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        public override void OnRegister()
        {
            Force.AddListener(ForceHide);
            Notifier.AddInputStartHandler(InputRecieved);
        }

        private void ForceHide()
        {
            View.ForceHide();
        }

        public override void OnRemove()
        {
            Force.RemoveListener(ForceHide);
            Notifier.RemoveInputStartHandler(InputRecieved);
            if(View.FunnelEvent != CopernicusFunnelEventsVersionThree.NoEventsCompleted)
            {
                FunnelProgressTracker.CompleteEvent(View.FunnelEvent);
            }
        }

        private void InputRecieved()
        {
            View.Dismiss();
        }
    }
}
