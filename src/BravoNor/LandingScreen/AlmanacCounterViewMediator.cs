/*
 * When the view registers, fills the counter from ProgressionUtility's almanac unlock count. This
 * mediator sets the value only once, at registration.
 */
using BravoNor.Progression;
using strange.extensions.mediation.impl;

namespace BravoNor.LandingScreen
{
    public class AlmanacCounterViewMediator : Mediator
    {
        [Inject]
        public AlmanacCounterView View { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();

            View.SetCounterValue(ProgressionUtility.GetAlmanacUnlockCount());
        }
    }
}
