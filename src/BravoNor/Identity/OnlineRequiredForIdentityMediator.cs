/*
 * Links the view's retry button to a new identity search; the listener added on register is
 * removed on remove, so a view that is gone keeps no handler.
 */
using strange.extensions.mediation.impl;

namespace BravoNor.Identity
{
	/// <summary>
	/// Retry closes the screen and searches for the identity again.
	/// </summary>
	public class OnlineRequiredForIdentityMediator : Mediator
	{
		[Inject]
		public OnlineRequiredForIdentityView View { private get; set; }

		[Inject]
		public TryFindIdentitySignal TryFindIdentitySignal { private get; set; }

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
			// The screen is popped before the search starts, because the show command skips while
			// this screen is on top, so a later request to show it again only works once it is
			// gone.
			View.Close();
			TryFindIdentitySignal.Dispatch();
		}
	}
}
