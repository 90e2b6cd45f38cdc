/*
 * Connects ShakeScreenSignal to the ScreenShaker view, passing each ShakeData to ShakeScreen while
 * the mediator is registered.
 */
using BravoNor.Application;
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
    public class ScreenShakerMediator : Mediator
    {
        [Inject]
        public ScreenShaker View
        {
            private get;
            set;
        }

        [Inject]
        public ShakeScreenSignal ShakeScreenSignal
        {
            private get;
            set;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // Paired with the RemoveListener in OnRemove, so a removed view stops receiving shake
            // requests.
            ShakeScreenSignal.AddListener( HandleScreenShake );
        }

        public override void OnRemove()
        {
            base.OnRemove();
            ShakeScreenSignal.RemoveListener(HandleScreenShake);
        }

        private void HandleScreenShake(ShakeData data)
        {
            View.ShakeScreen(data);
        }
    }
}
