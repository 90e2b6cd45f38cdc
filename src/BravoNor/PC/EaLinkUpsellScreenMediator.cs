/*
 * Links the upsell view's close button to popping the overlay and dispatching
 * EaUpsellClosedSignal. The listener is added on register and removed on remove, so a view that
 * has gone leaves no handler behind.
 */
using strange.extensions.mediation.impl;
using BravoNor.Common;
using BravoNor.Origin;

namespace BravoNor.PC
{
	/// <summary>
	/// Closes the account-link prompt and signals ShowDrateDorUpsellCommand so it can release.
	/// </summary>
	public class EaLinkUpsellScreenMediator : Mediator
    {
        public EaLinkUpsellScreenMediator()
        {
        }

        [Inject]
        public EaLinkUpsellScreenView View { private get; set; }

        [Inject]
        public ScreenLoader Loader { private get; set; }

        [Inject]
        public EaUpsellClosedSignal EaUpsellClosedSignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            View.OnCloseButtonPressedSignal.AddListener( OnCloseButtonPressed );
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnCloseButtonPressedSignal.RemoveListener( OnCloseButtonPressed );
        }

        void OnCloseButtonPressed()
        {
            Loader.PopScreenByName( "EALinkUpsellScreen" );
            // The screen is popped first, then the signal releases the waiting upsell command.
            EaUpsellClosedSignal.Dispatch();
        }
    }
}
