/*
 * Connects the DrateDor login screen view to its login controller. Button clicks on the view
 * become controller calls, and status signals raised by the view become animator states.
 * OnRegister subscribes each handler and OnRemove unsubscribes the same set, so the two lists must
 * be kept in step. Email registration sends the typed email with a yyyy-MM-dd birthdate read from
 * NimbleBridge_AgeCompliance. Code verification sends the typed code. Closing the screen reports a
 * failed secondary login for the DRATEDOR authenticator.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
	public class DrateDorLoginMediator : ScreenMediator
	{
		/// <summary>
		/// Injected members have public setters for injection and private getters, so only this
		/// mediator reads them.
		/// </summary>
		[Inject] public DrateDorLoginView View { private get; set; }
		[Inject] public IDrateDorLoginController DrateDorLoginController { private get; set; }
		[Inject] public InitiateDrateDorRegistrationSignal InitiateDrateDorRegistrationSignal { private get; set; }
		[Inject] public LoginToSecondaryAuthenticatorFailedSignal LoginToSecondaryAuthenticatorFailedSignal { private get; set; }

		public override void OnRegister()
		{
			base.OnRegister();

			View.OnAwaitingVerificationSignal.AddListener(OnAwaitingVerificationResponse);
			View.OnErrorSignal.AddListener(OnShowError);
			View.ResetFromStartSignal.AddListener(OnResetFromStart);
			View.VerificationSuccessSignal.AddListener(OnVerificationSuccess);
			View.AuthCodeSentSignal.AddListener(OnAuthCodeSent);
			View.OnRegisterEmailButtonClickedSignal.AddListener(OnRegisterEmailButtonClicked);
			View.OnVerifyCodeButtonClickedSignal.AddListener(OnVerifyButtonClicked);
			View.OnResendCodeButtonClickedSignal.AddListener(OnResendButtonClicked);
			View.OnEditEmailButtonClickedSignal.AddListener(OnEditEmailButtonClicked);
		}

		public override void OnRemove()
		{
			base.OnRemove();

			View.OnAwaitingVerificationSignal.RemoveListener(OnAwaitingVerificationResponse);
			View.OnErrorSignal.RemoveListener(OnShowError);
			View.ResetFromStartSignal.RemoveListener(OnResetFromStart);
			View.VerificationSuccessSignal.RemoveListener(OnVerificationSuccess);
			View.AuthCodeSentSignal.RemoveListener(OnAuthCodeSent);
			View.OnRegisterEmailButtonClickedSignal.RemoveListener(OnRegisterEmailButtonClicked);
			View.OnVerifyCodeButtonClickedSignal.RemoveListener(OnVerifyButtonClicked);
			View.OnResendCodeButtonClickedSignal.RemoveListener(OnResendButtonClicked);
			View.OnEditEmailButtonClickedSignal.RemoveListener(OnEditEmailButtonClicked);
		}

		/// <summary>
		/// Each of the five status handlers below is virtual and sets one animator bool to true
		/// through the view.
		/// </summary>
		protected virtual void OnAwaitingVerificationResponse()
		{
			View.SetAnimatorState("Verifying");
		}

		/// <summary>
		/// The message is not used here because the view copies it into MoreInfo itself after
		/// dispatching.
		/// </summary>
		protected virtual void OnShowError(string errorMessage)
		{
			View.SetAnimatorState("Error");
		}

		protected virtual void OnResetFromStart()
		{
			View.SetAnimatorState("Reset");
		}

		protected virtual void OnVerificationSuccess()
		{
			View.SetAnimatorState("Success");
		}

		protected virtual void OnAuthCodeSent()
		{
			View.SetAnimatorState("CodeSent");
		}

		private void OnRegisterEmailButtonClicked()
		{
			DrateDorRegistrationData drateDorRegistrationData = new DrateDorRegistrationData();
			drateDorRegistrationData.UserEmail = View.Email.text;
			// A null result takes the else branch below.
			DateTime? birthdate = NimbleBridge_AgeCompliance.getBirthdate();

			if (birthdate.HasValue)
			{
				// The custom format gives a four-digit year followed by a zero-padded month and
				// day, joined by hyphens.
				string formattedDate = string.Format("{0:yyyy-MM-dd}", birthdate);
				drateDorRegistrationData.UserDob = formattedDate;
			}
			else // Default to DoB of January 1st, 1970.
			{
				drateDorRegistrationData.UserDob = "1970-01-01";
			}

			// The controller receives both fields already filled, and nothing here checks the
			// email text first.
			DrateDorLoginController.InitiateEmailRegistration(drateDorRegistrationData);
		}

		private void OnVerifyButtonClicked()
		{
			DrateDorLoginWithCodeData drateDorLoginWithCodeData = new DrateDorLoginWithCodeData();
			drateDorLoginWithCodeData.AuthCode = View.AuthCode.text;
			// The input text is passed exactly as typed, including an empty string.
			DrateDorLoginController.InitiateCodeVerification(drateDorLoginWithCodeData);
		}

		private void OnResendButtonClicked()
		{
			DrateDorLoginController.ResendAuthCode();
		}

		private void OnEditEmailButtonClicked()
		{
			// This goes back through the view, which dispatches ResetFromStartSignal and so
			// reaches OnResetFromStart in this class.
			View.ResetFromStart();
		}

		protected override void OnCloseButtonClicked()
		{
			base.OnCloseButtonClicked();
			// The base close handling runs first, then listeners are told that the DRATEDOR
			// secondary login did not complete.
			LoginToSecondaryAuthenticatorFailedSignal.Dispatch(AuthenticatorKeys.DRATEDOR);
		}
	}
}
