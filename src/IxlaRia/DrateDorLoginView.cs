/*
 * Unity view for the DrateDor login screen. It turns button clicks and status updates into
 * StrangeIoC signals, and its mediator maps those signals to controller calls and animator states.
 * Awake binds each of the four buttons to its click signal. The public status methods dispatch
 * their signal and, where they carry a message, copy it into MoreInfo. The mediator reads the
 * Email and AuthCode text directly.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
	public class DrateDorLoginView : ScreenView
	{
#pragma warning disable 0649 //suppress warning for uninitialized convenience members
		/// <summary>
		/// These are assigned in the Unity inspector, and the mediator and the status methods read
		/// them.
		/// </summary>
		[SerializeField] public Button RegisterEmailButton;
		[SerializeField] public Button VerifyCodeButton;
		[SerializeField] public Button ResendCodeButton;
		[SerializeField] public Button EditEmailButton;
		[SerializeField] public InputField Email;
		[SerializeField] public InputField AuthCode;
		[SerializeField] public TextMeshProUGUI MoreInfo;
#pragma warning restore 0649

		/// <summary>
		/// Click signals, each bound to its button in Awake.
		/// </summary>
		public readonly strange.extensions.signal.impl.Signal OnRegisterEmailButtonClickedSignal = new strange.extensions.signal.impl.Signal();
		public readonly strange.extensions.signal.impl.Signal OnVerifyCodeButtonClickedSignal = new strange.extensions.signal.impl.Signal();
		public readonly strange.extensions.signal.impl.Signal OnResendCodeButtonClickedSignal = new strange.extensions.signal.impl.Signal();
		public readonly strange.extensions.signal.impl.Signal OnEditEmailButtonClickedSignal = new strange.extensions.signal.impl.Signal();
		/// <summary>
		/// Status signals, dispatched by the public methods below and turned into animator states
		/// by the mediator.
		/// </summary>
		public readonly strange.extensions.signal.impl.Signal OnAwaitingVerificationSignal = new strange.extensions.signal.impl.Signal();
		public readonly strange.extensions.signal.impl.Signal<string> OnErrorSignal = new strange.extensions.signal.impl.Signal<string>();
		public readonly strange.extensions.signal.impl.Signal ResetFromStartSignal = new strange.extensions.signal.impl.Signal();
		public readonly strange.extensions.signal.impl.Signal VerificationSuccessSignal = new strange.extensions.signal.impl.Signal();
		public readonly strange.extensions.signal.impl.Signal AuthCodeSentSignal = new strange.extensions.signal.impl.Signal();

		protected override void Awake()
		{
			base.Awake();

			// Animator comes from the base view and is switched on only when one exists.
			if (Animator != null)
			{
				Animator.enabled = true;
			}
			
			ViewUtils.BindSignalToButton(RegisterEmailButton, OnRegisterEmailButtonClickedSignal);
			ViewUtils.BindSignalToButton(VerifyCodeButton, OnVerifyCodeButtonClickedSignal);
			ViewUtils.BindSignalToButton(ResendCodeButton, OnResendCodeButtonClickedSignal);
			ViewUtils.BindSignalToButton(EditEmailButton, OnEditEmailButtonClickedSignal);
		}

		public void SetAnimatorState(string name)
		{
			// Sets the named bool parameter to true. The mediator passes Verifying, Error, Reset,
			// Success or CodeSent.
			Animator.SetBool(name, true);
		}

		public void AwaitingVerificationResponse(string message)
		{
			// The signal is dispatched before MoreInfo changes, so listeners run while the old
			// text is still shown.
			OnAwaitingVerificationSignal.Dispatch();
			MoreInfo.text = message;
		}

		public void ShowError(string errorMessage)
		{
			// Listeners get the message before it appears in MoreInfo.
			OnErrorSignal.Dispatch(errorMessage);
			MoreInfo.text = errorMessage;
		}

		public void ResetFromStart()
		{
			ResetFromStartSignal.Dispatch();
		}

		public void VerificationSuccess()
		{
			VerificationSuccessSignal.Dispatch();
		}

		public void AuthCodeSent()
		{
			AuthCodeSentSignal.Dispatch();
			
			// Clear the input field when we send a new code.
			AuthCode.text = String.Empty;
		}

	}
}
