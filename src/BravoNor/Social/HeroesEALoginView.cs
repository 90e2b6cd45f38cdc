/*
 * Drives the Heroes login screen's sliding panels, whose step index maps to LoginStep, and shows
 * per-step error text and the resend confirmation popup. Back handling and error routing both read
 * the panel's current step to decide what to do. Cancelled is dispatched when backing out closes
 * the screen.
 */
namespace BravoNor.Social
{
	using System;
	using TMPro;
	using UnityEngine;
	using UnityEngine.UI;
	using strange.extensions.mediation.impl;
	using strange.extensions.signal.impl;
	using BravoNor.UI;

	public class HeroesEALoginView : View
	{
		/// <summary>
		/// Values match the sliding panel's integer step, 0 to 2, through the casts in this class.
		/// </summary>
		public enum LoginStep { Signup = 0, Verify, Confirm };

		[SerializeField] public IxlaRia.DrateDorLoginView LoginView;
		[SerializeField] public SlidingPanelLayout SlidingPanelComponent;

		[SerializeField, Header("Signup Panel")] public TextMeshProUGUI SignupErrorText;
		[SerializeField] public Outline SignupEmailFieldOutline;
		[SerializeField] public Color SignupEmailFieldOutlineColor;
		[SerializeField] public Color SignupEmailFieldOutlineErrorColor;

		[SerializeField, Header("Verify Panel")] public TextMeshProUGUI VerifyErrorText;
		[SerializeField] public GameObject ResendCodeConfirmationPopupRoot;

		public Signal Cancelled = new Signal();

		protected override void Awake()
		{
			base.Awake();

			UnityInputKeyboardDismissWorkaround.AddComponentToInputField(LoginView.Email);
			UnityInputKeyboardDismissWorkaround.AddComponentToInputField(LoginView.AuthCode);
		}

		/// <summary>
		/// An open resend popup is closed first and consumes the press. After that, Verify goes
		/// back to Signup, while Signup or Confirm closes the login view and dispatches Cancelled.
		/// Any other step index does nothing.
		/// </summary>
		public void HandleAndroidBackButton()
		{
			if(ResendCodeConfirmationPopupRoot.activeSelf)
			{
				ResendCodeConfirmationPopupRoot.SetActive(false);
				return;
			}

			LoginStep currentView = (LoginStep)SlidingPanelComponent.CurrentStep;

			switch (currentView)
			{
				case LoginStep.Verify:
					SetScreenIndex(LoginStep.Signup);
					break;
				case LoginStep.Signup:
				case LoginStep.Confirm:
					LoginView.Close();
					Cancelled.Dispatch();
					break;
			}
		}

		public void OnConfirmButtonPressed()
		{
			// The mediator binds this signal to HandleAndroidBackButton, so on the Confirm step
			// this closes the screen and dispatches Cancelled.
			LoginView.OnCloseButtonClickedSignal.Dispatch();
		}

		internal void OnErrorCallback(string errorMessage)
		{
			// Errors that arrive while on the Confirm step are not shown.
			LoginStep currentView = (LoginStep)SlidingPanelComponent.CurrentStep;

			switch (currentView)
			{
				case LoginStep.Signup:
					OnSignupErrorCallback(errorMessage);
					break;
				case LoginStep.Verify:
					OnVerifyErrorCallback(errorMessage);
					break;
			}
		}

		public void ShowAuthCodeSentConfirmationPopup()
		{
			ResendCodeConfirmationPopupRoot.SetActive(true);
		}

		internal void OnSignupErrorCallback(string errorMessage)
		{
			// A null or empty message clears the error: the outline returns to its normal colour
			// and the text is hidden.
			var hasNoError = string.IsNullOrEmpty(errorMessage);

			SignupEmailFieldOutline.effectColor = hasNoError ? SignupEmailFieldOutlineColor : SignupEmailFieldOutlineErrorColor;
			SignupErrorText.gameObject.SetActive(!hasNoError);
			SignupErrorText.text = errorMessage;
		}

		internal void OnVerifyErrorCallback(string errorMessage)
		{
			VerifyErrorText.gameObject.SetActive(!string.IsNullOrEmpty(errorMessage));
			VerifyErrorText.text = errorMessage;
		}

		public void SetScreenIndex(LoginStep step)
		{
			SlidingPanelComponent.SetCurrentStep((int)step);
		}

		public void ResetFromStart()
		{
			SetScreenIndex(LoginStep.Signup);
			LoginView.Email.text = String.Empty;
			// Only the email is cleared here; the four buttons are re-enabled together.
			SetVerifyButtonsInteractable(true
										 , LoginView.RegisterEmailButton
										 , LoginView.VerifyCodeButton
										 , LoginView.ResendCodeButton
										 , LoginView.EditEmailButton);
		}

		public void VerificationSuccess()
		{
			SetScreenIndex(LoginStep.Verify);
		}

		private void SetVerifyButtonsInteractable(bool isInteractive, params Button[] buttons)
		{
			for (int iButton = 0; iButton < buttons.Length; ++iButton)
			{
				Button button = buttons[iButton];
				button.interactable = isInteractive;
			}
		}
	}
}
