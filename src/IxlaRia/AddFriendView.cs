/*
 * Presents the add-friend screen and turns button presses, end of editing and text changes into
 * signals for a mediator. It shows at most one of five message objects at a time. Awake binds the
 * submit button, shows the description and starts with submit disabled until a mediator enables
 * it. The getters and setters tolerate unassigned references.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
	/// <summary>
	/// View for add friend screen.
	/// </summary>	
	public class AddFriendView : ScreenView
	{
		public Button SubmitButton;
		public GameObject ErrorText;
		public GameObject SuccessText;
		public GameObject DescriptionText;
		public InputField NameEntryInput;
		public GameObject ErrorAlreadyFriendText;
        public GameObject ErrorIsSelfText;

		public string SuccessfulCloseAnimation;

		/// <summary>
		/// These signals are created when the object is constructed, not in Awake, so they exist as
		/// soon as the view does.
		/// </summary>
		public readonly Signal OnSubmitButtonClickedSignal = new Signal();
		public readonly Signal<string> OnNameTextChangedSignal = new Signal<string>();
		public readonly Signal OnInvalidFriendAddedSignal = new Signal();

		protected override void Awake()
		{
			base.Awake();

			ViewUtils.BindSignalToButton(SubmitButton, OnSubmitButtonClickedSignal);
			SetMessageVisible(AddFriendMessage.Description);
			SubmitButtonSetInteractable(false);	
		}

		public void OnEndEdit(string submitted)
		{
			// Ending an edit submits only while the submit button is enabled. The mediator enables
			// it only for text the validator accepts, and it disables it during a pending request.
			if (SubmitButton.interactable)
			{
				OnSubmitButtonClickedSignal.Dispatch();
			}
		}

		public void OnNameTextChanged(string newValue)
		{
			OnNameTextChangedSignal.Dispatch(newValue);
		}

		public void SetMessageVisible(AddFriendMessage message)
		{
			// All five objects are hidden first, so switching messages never leaves two visible. A
			// value that matches no case leaves every message hidden.
			ViewUtils.SetActiveSafe(DescriptionText, false);
			ViewUtils.SetActiveSafe(SuccessText, false);
			ViewUtils.SetActiveSafe(ErrorText, false);
			ViewUtils.SetActiveSafe(ErrorAlreadyFriendText, false);
			ViewUtils.SetActiveSafe(ErrorIsSelfText, false);

			switch (message)
			{
				case AddFriendMessage.Description:
					ViewUtils.SetActiveSafe(DescriptionText, true);
					break;

				case AddFriendMessage.Success:
					ViewUtils.SetActiveSafe(SuccessText, true);
					break;

				case AddFriendMessage.Error:
					ViewUtils.SetActiveSafe(ErrorText, true);
					break;

				case AddFriendMessage.Error_AlreadyFriend:
					ViewUtils.SetActiveSafe(ErrorAlreadyFriendText, true);
					break;

                case AddFriendMessage.Error_IsSelf:
                    ViewUtils.SetActiveSafe(ErrorIsSelfText, true);
					break;
			}
		}

		public string GetNameText()
		{
			if (NameEntryInput != null)
			{
				return NameEntryInput.text;
			}

			// With no input field assigned, this returns an empty string, so callers never receive
			// null.
			return string.Empty;
		}

		public void SubmitButtonSetInteractable(bool interactable)
		{
			if (SubmitButton != null)
			{
				SubmitButton.interactable = interactable;
			}
		}

		public void NameEntrySetInteractable(bool interactable)
		{
			if (NameEntryInput != null)
			{
				NameEntryInput.interactable = interactable;
			}
		}

		public void PlaySuccessfulCloseAnimation()
		{
			PlayAnimation(SuccessfulCloseAnimation, OnCloseDone);
		}

		protected override void OnDestroy()
		{
			// Click listeners are cleared before the base teardown runs.
			CloseButton.onClick.RemoveAllListeners();
			SubmitButton.onClick.RemoveAllListeners();

			base.OnDestroy();
		}
	}
}
