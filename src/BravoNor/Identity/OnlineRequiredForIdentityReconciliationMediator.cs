/*
 * Links the view's retry button to a new data lookup for choosing between identities; the listener
 * added on register is removed on remove, so a view that is gone keeps no handler.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Retry closes the screen and looks up the identities' data again.
	/// </summary>
	public class OnlineRequiredForIdentityReconciliationMediator : Mediator
	{
		[Inject]
		public OnlineRequiredForIdentityReconciliationView View { private get; set; }

		[Inject]
		public LookUpDataForIdentityReconciliationSignal LookUpDataForIdentityReconciliationSignal { private get; set; }

		public override void OnRegister()
		{
			View.RetryClickedSignal.AddListener(HandleRetryClicked);
		}

		public override void OnRemove()
		{
			View.RetryClickedSignal.RemoveListener(HandleRetryClicked);
		}

		private void HandleRetryClicked()
		{
			// The screen is popped before the lookup starts, because the show command skips while
			// this screen is on top, so a later request to show it again only works once it is
			// gone.
			View.Close();
			LookUpDataForIdentityReconciliationSignal.Dispatch();
		}
	}
}
