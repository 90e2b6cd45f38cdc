/*
 * Name-entry screen that turns submit clicks, end-of-edit and text changes into signals for
 * listeners. It shows at most one of six message objects at a time and lets listeners enable or
 * disable the submit button. It starts with the description shown and submit disabled. Submitting
 * by ending the edit is allowed only while the button is interactable.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{

	public class NameEntryView : ScreenView
	{

		public Button SubmitButton;
		public GameObject ErrorText;
		public GameObject NotConnectedText;
		public GameObject DescriptionText;
		public GameObject DuplicateText;
		public GameObject NotAllowedText;
		public GameObject WrongLengthText;
		public InputField NameEntryInput;

		public readonly Signal OnSubmitButtonClickedSignal = new Signal();
		public readonly Signal<string> OnNameTextChangedSignal = new Signal<string>();
		public readonly Signal OnInvalidNameEnteredSignal = new Signal();
		public readonly Signal OnDuplicateNameEnteredSignal = new Signal();
		public readonly Signal OnWrongLengthNameEnteredSignal = new Signal();
		public readonly Signal OnNotConnectedSignal = new Signal();

		protected override void Awake ()
		{
			base.Awake();
            // Each click on the submit button dispatches OnSubmitButtonClickedSignal.
            ViewUtils.BindSignalToButton(SubmitButton, OnSubmitButtonClickedSignal);
            SetMessageVisible(NameEntryMessage.Description);
            // Submit starts disabled, so nothing can be submitted until a listener calls
            // SubmitButtonSetInteractable(true).
            SubmitButtonSetInteractable(false);
		}

        /// <summary>
        /// Forwards the raw input text without validating it; deciding whether the name is valid is
        /// left to the signal's listeners.
        /// </summary>
        public void OnNameValueChange(string newText)
        {
            OnNameTextChangedSignal.Dispatch(newText);
        }

        /// <summary>
        /// Hides all six message objects first and then shows the one that matches, so at most one
        /// is visible. A value with no case leaves all of them hidden.
        /// </summary>
        public void SetMessageVisible(NameEntryMessage message)
        {
            ViewUtils.SetActiveSafe(DescriptionText, false);
            ViewUtils.SetActiveSafe(ErrorText, false);
            ViewUtils.SetActiveSafe(DuplicateText, false);
            ViewUtils.SetActiveSafe(NotConnectedText, false);
            ViewUtils.SetActiveSafe(NotAllowedText, false );
            ViewUtils.SetActiveSafe(WrongLengthText, false);

            switch(message)
            {
                case NameEntryMessage.Description:
                ViewUtils.SetActiveSafe(DescriptionText, true);
                break;
                case NameEntryMessage.Error:
                ViewUtils.SetActiveSafe(ErrorText, true);
                break;
                case NameEntryMessage.Duplicate:
                ViewUtils.SetActiveSafe(DuplicateText, true);
                break;
                case NameEntryMessage.NotConnected:
                ViewUtils.SetActiveSafe(NotConnectedText, true);
                break;
                case NameEntryMessage.NotAllowed:
                ViewUtils.SetActiveSafe(NotAllowedText, true);
                break;
                case NameEntryMessage.WrongLength:
                ViewUtils.SetActiveSafe(WrongLengthText, true);
                break;
            }
        }

        /// <summary>
        /// Returns an empty string when no input field is assigned.
        /// </summary>
        public string GetNameText()
        {
            if (NameEntryInput != null)
            {
                return NameEntryInput.text;
            }

            return string.Empty;
        }

        public void SubmitButtonSetInteractable(bool interactable)
        {
            if(SubmitButton != null)
            {
                SubmitButton.interactable = interactable;
            }
        }

		protected override void OnDestroy ()
		{
			SubmitButton.onClick.RemoveAllListeners();
            NameEntryInput.onValueChanged.RemoveAllListeners();
            // All value-changed listeners are cleared, but only this view's end-edit handler is
            // removed.
            NameEntryInput.onEndEdit.RemoveListener(OnTextInputEndEdit);

			base.OnDestroy ();
		}

        public void OnTextInputEndEdit(string text)
        {
            // Ending the edit submits only when the button is enabled, so this path follows the
            // same gate as clicking.
            if (SubmitButton.interactable)
            {
                OnSubmitButtonClickedSignal.Dispatch();
            }
        }
	}
}
