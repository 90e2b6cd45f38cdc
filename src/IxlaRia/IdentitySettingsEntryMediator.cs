/*
 * Connects one identity entry row to the shared settings controller. Each login or logout button
 * signal on the view is forwarded to the matching controller call. Secondary authenticator status
 * events decide when the settings screen is redrawn. A logout redraws at once, and a success
 * redraws at once except for Facebook, which waits until the user data fetch for that login has
 * been reported. Listeners are attached in OnRegister and detached in OnRemove, so the view's
 * signals must already exist when the mediator registers.
 */
using UnityEngine;

namespace IxlaRia
{
	public class IdentitySettingsEntryMediator : strange.extensions.mediation.impl.Mediator
	{
		[Inject]
		public IdentitySettingsEntryView View { get; set; }
		[Inject]
		public IdentitySettingsController Controller { get; set; }
		[Inject]
		public UserDataFetchForSecondaryAuthenticatorSuccessSignal UserDataFetchForSecondaryAuthenticatorSuccessSignal { get; set; }
		[Inject]
		public SocialSecondaryAuthenticatorStatusEventSignal SocialSecondaryAuthenticatorStatusEventSignal { get; set; }

		public IdentitySettingsEntryMediator()
		{
		}
		
		public override void OnRegister()
		{
			base.OnRegister();

			View.OnLoginFacebookButtonPressedSignal.AddListener(OnLoginFacebookButtonClicked);
			View.OnLogoutFacebookButtonPressedSignal.AddListener(OnLogoutFacebookButtonClicked);
			View.OnLoginGooglePlayButtonPressedSignal.AddListener(OnLoginGooglePlusButtonClicked);
			View.OnLogoutGooglePlayButtonPressedSignal.AddListener(OnLogoutGooglePlusButtonClicked);
			View.OnDrateDorLoginButtonPressedSignal.AddListener(OnDrateDorLoginButtonClicked);
			View.OnDrateDorLogoutButtonPressedSignal.AddListener(OnDrateDorLogoutButtonClicked);

			// This subscribes to a shared injected signal rather than to the view, so OnRemove has
			// to remove it separately or the screen would keep being refreshed after this mediator
			// is gone.
			AddSecondaryAuthenticatorStateChangeSignals();
		}
		
		private void OnLoginFacebookButtonClicked()
		{
			Controller.LoginFacebook();
		}
		
		private void OnLogoutFacebookButtonClicked()
		{
			Controller.LogoutFacebook();
		}
		
		private void OnLoginGooglePlusButtonClicked()
		{
			Controller.LoginGooglePlay();
		}
		
		private void OnLogoutGooglePlusButtonClicked()
		{
			Controller.LogoutGooglePlay();
		}
		
		private void OnDrateDorLoginButtonClicked()
		{
			Controller.LoginToDrateDor();
		}

		private void OnDrateDorLogoutButtonClicked()
		{
			Controller.LogoutOfDrateDor();
		}
		
		private void AddSecondaryAuthenticatorStateChangeSignals()
		{
			SocialSecondaryAuthenticatorStatusEventSignal.AddListener(OnAuthenticatorStatusEvent);
		}
		
		private void RemoveSecondaryAuthenticatorStateChangeSignals()
		{
			SocialSecondaryAuthenticatorStatusEventSignal.RemoveListener(OnAuthenticatorStatusEvent);
		}
		
		private void OnAuthenticatorStatusEvent(SocialSecondaryAuthenticatorStatusParams eventParams)
		{
			// Only Logout and Success lead to a refresh; any other status is ignored here.
			if (eventParams.Status == SocialSecondaryAuthenticatorStatusEvent.Logout)
			{
				RefreshSettingsScreenUI();
			}
			else if (eventParams.Status == SocialSecondaryAuthenticatorStatusEvent.Success)
			{
				// Nimble doesn't give us the display name from Facebook login response, so we
				// need to refresh the UI after we have called GetUserData for a Facebook login.
				if (eventParams.Authenticator == AuthenticatorKeys.FACEBOOK)
				{
					// AddOnce detaches the listener after the next dispatch, so one Facebook
					// success causes one refresh, and only once its user data has arrived.
					UserDataFetchForSecondaryAuthenticatorSuccessSignal.AddOnce(RefreshSettingsScreenUI);
				}
				else
				{
					RefreshSettingsScreenUI();
				}
			}
		}
		
		private void RefreshSettingsScreenUI()
		{			
			// The event parameters are not passed on, because the controller call takes no
			// arguments.
			Controller.RefreshIdentitySettingsScreen();
		}
		
		public override void OnRemove()
		{
			RemoveSecondaryAuthenticatorStateChangeSignals();

			View.OnLoginFacebookButtonPressedSignal.RemoveListener(OnLoginFacebookButtonClicked);
			View.OnLogoutFacebookButtonPressedSignal.RemoveListener(OnLogoutFacebookButtonClicked);
			View.OnLoginGooglePlayButtonPressedSignal.RemoveListener(OnLoginGooglePlusButtonClicked);
			View.OnLogoutGooglePlayButtonPressedSignal.RemoveListener(OnLogoutGooglePlusButtonClicked);
			
			base.OnRemove();
		}
		
	}
}
