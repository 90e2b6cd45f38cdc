/*
 * Relays a "screen fully covered" moment to everything listening for ForceHideSignal. A call to
 * FullScreenCovered dispatches the view's own signal. The mediator, subscribed between OnRegister
 * and OnRemove, turns that into a ForceHideSignal dispatch, and NarrativeDismisserMediator
 * responds by hiding its cutscene.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class NarrativeForceHideView : View
    {
        public Signal FullScreenAchievedSignal = new Signal();

        public void FullScreenCovered()
        {
            FullScreenAchievedSignal.Dispatch();
        }
    }

    public class NarrativeForceHideViewMediator : Mediator
    {
        [Inject]
        public NarrativeForceHideView View { private get; set; }

        [Inject]
        public ForceHideSignal Force { private get; set; }

        public override void OnRegister()
        {
            View.FullScreenAchievedSignal.AddListener(FullScreenHappened);
        }

        public override void OnRemove()
        {
            View.FullScreenAchievedSignal.RemoveListener(FullScreenHappened);
        }

        private void FullScreenHappened()
        {
            Force.Dispatch();
        }
    }
}
