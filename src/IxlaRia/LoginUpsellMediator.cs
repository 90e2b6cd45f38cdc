/*
 * Connects the login upsell view to the Facebook and friend-adding signals. Button presses on the
 * view dispatch the login or add-friend signals. Login success, login failure and logout results
 * drive the view's logged-in animation flag. The flag is also read from the Facebook wrapper at
 * registration and whenever the object is enabled, so it matches the wrapper even when no result
 * signal arrived.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace IxlaRia
{
	public class LoginUpsellMediator : Mediator
	{
		[Inject]
		public LoginUpsellView View { get; set; }

		[Inject]
		public FriendAddScreenShowSignal FriendAddScreenShowSignal { get; set; }

		[Inject]
		public LoginToFacebookSignal LoginToFacebookSignal { get; set; }

		[Inject]
		public LoginToFacebookSignalSuccessful LoginToFacebookSignalSuccessful { get; set; }

		[Inject]
		public LoginToFacebookSignalFailed LoginToFacebookSignalFailed { get; set; }

		[Inject]
		public LogoutFromFacebookSignalSuccessful LogoutFromFacebookSignalSuccessful { get; set; }


		#region implemented abstract members of Mediator

		public override void OnRegister()
		{
			base.OnRegister();

			View.OnAddFriendClickedSignal.AddListener(OnAddFriendClicked);
			View.OnLoginFacebookClickedSignal.AddListener(OnLoginButtonClicked);

			LoginToFacebookSignalSuccessful.AddListener(OnLoginSuccess);
			LoginToFacebookSignalFailed.AddListener(OnLoginFailed);
			LogoutFromFacebookSignalSuccessful.AddListener(OnLoggedOut);

			// Sets the initial flag, since result signals only report later changes.
			View.SetFbLoginStatus(NimbleFacebookWrapper.isLoggedIn);
		}

		private void OnEnable()
		{
			// View is null until injection, so an enable that comes earlier is skipped.
			if (View == null)
			{
				return;
			}

			View.SetFbLoginStatus(NimbleFacebookWrapper.isLoggedIn);
		}

		private void OnAddFriendClicked()
		{
			FriendAddScreenShowSignal.Dispatch();
		}

		private void OnLoginButtonClicked()
		{
			LoginToFacebookSignal.Dispatch();
		}

		private void OnLoginSuccess()
		{
			View.SetFbLoginStatus(true);
		}

		private void OnLoginFailed()
		{
			View.SetFbLoginStatus(false);
		}

		private void OnLoggedOut()
		{
			View.SetFbLoginStatus(false);
		}

		public override void OnRemove()
		{
			// All five listeners added in OnRegister are removed here, after the base removal.
			base.OnRemove();

			View.OnAddFriendClickedSignal.RemoveListener(OnAddFriendClicked);
			View.OnLoginFacebookClickedSignal.RemoveListener(OnLoginButtonClicked);

			LoginToFacebookSignalSuccessful.RemoveListener(OnLoginSuccess);
			LoginToFacebookSignalFailed.RemoveListener(OnLoginFailed);
			LogoutFromFacebookSignalSuccessful.RemoveListener(OnLoggedOut);
		}
		#endregion
	}
}
