/*
 * Connects the shared login view's signals to the Heroes login screen. Errors, resets, successful
 * verification and code-resend notices go to view methods, registration completion jumps to the
 * Confirm step, and cancelling is forwarded to SocialService. OnRemove undoes each listener that
 * OnRegister adds, so the two must be changed together.
 */
namespace BravoNor.Social
{
	using IxlaRia;
	using strange.extensions.mediation.impl;
	using UnityEngine.Events;

	public class HeroesEALoginMediator : Mediator
	{
		[Inject] public HeroesEALoginView View { private get; set; }
		[Inject] public DrateDorRegistrationCompleteSignal AccountRegistrationCompleteSignal { private get; set; }
		[Inject] public ShowDrateDorCreatedViewSignal ShowAccountRegistrationCompleteSignal { private get; set; }
		[Inject] public SocialService SocialService { private get; set; }

		public override void OnRegister()
		{
			DrateDorLoginView loginView = View.LoginView;
			loginView.OnEditEmailButtonClickedSignal.AddListener(OnEditEmailButtonClickedCallback);
			loginView.OnErrorSignal.AddListener(View.OnErrorCallback);
			loginView.ResetFromStartSignal.AddListener(View.ResetFromStart);
			loginView.VerificationSuccessSignal.AddListener(View.VerificationSuccess);
			loginView.AuthCodeSentSignal.AddListener(View.ShowAuthCodeSentConfirmationPopup);

			AccountRegistrationCompleteSignal.AddListener(OnRegistrationComplete);
			ShowAccountRegistrationCompleteSignal.AddListener(OnRegistrationComplete);

			SetupLoginViewCloseButton();
			View.Cancelled.AddListener(HandleCancelled);

			loginView.AuthCode.onValueChanged.AddListener(ValidateAuthCode);
			// Applies the rule once to the field's current text, so the verify button matches an
			// empty or filled code before any edit fires onValueChanged.
			ValidateAuthCode(loginView.AuthCode.text);
		}

		public override void OnRemove()
		{
			DrateDorLoginView loginView = View.LoginView;
			loginView.OnEditEmailButtonClickedSignal.RemoveListener(OnEditEmailButtonClickedCallback);
			loginView.OnCloseButtonClickedSignal.RemoveListener(View.HandleAndroidBackButton);
			loginView.OnErrorSignal.RemoveListener(View.OnErrorCallback);
			loginView.ResetFromStartSignal.RemoveListener(View.ResetFromStart);
			loginView.VerificationSuccessSignal.RemoveListener(View.VerificationSuccess);
			loginView.AuthCodeSentSignal.RemoveListener(View.ShowAuthCodeSentConfirmationPopup);

			AccountRegistrationCompleteSignal.RemoveListener(OnRegistrationComplete);
			ShowAccountRegistrationCompleteSignal.RemoveListener(OnRegistrationComplete);

			View.Cancelled.RemoveListener(HandleCancelled);
			loginView.AuthCode.onValueChanged.RemoveListener(ValidateAuthCode);
		}

		private void SetupLoginViewCloseButton()
		{
			DrateDorLoginView loginView = View.LoginView;
			// Replaces the close signal with a new one, dropping any listeners it had, so the
			// close button runs only the view's back handling. OnRemove detaches from this new
			// instance.
			loginView.OnCloseButtonClickedSignal = new strange.extensions.signal.impl.Signal();
			loginView.OnCloseButtonClickedSignal.AddListener(View.HandleAndroidBackButton);
			ViewUtils.BindSignalToButton(loginView.CloseButton, loginView.OnCloseButtonClickedSignal);
		}

		private void OnRegistrationComplete()
		{
			View.SetScreenIndex(HeroesEALoginView.LoginStep.Confirm);
		}

		private void OnEditEmailButtonClickedCallback()
		{
			View.SetScreenIndex(HeroesEALoginView.LoginStep.Signup);
		}

		private void HandleCancelled()
		{
			SocialService.ForwardSecondaryAuthenticatorLoginCancelled(AuthenticatorKeys.DRATEDOR);
		}

		private void ValidateAuthCode(string enteredCode)
		{
			// Any non-empty code enables verification; its format is not checked here.
			View.LoginView.VerifyCodeButton.interactable = !string.IsNullOrEmpty(enteredCode);
		}
	}
}
