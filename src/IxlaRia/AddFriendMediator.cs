/*
 * Drives the add-friend screen by listening to the view's submit and text-change signals and
 * filtering typed characters through the injected name validator. When a valid name is submitted,
 * it sends a friend request with the submit button and name field disabled. The status callback
 * then chooses which message the view shows. Only the generic failure path turns input back on;
 * success plays the closing animation. OnRemove detaches the signal listeners and sets View to
 * null, which is why the result handlers check View before using it.
 */
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace IxlaRia
{
	/// <summary>
	/// Mediator for add friend screen.
	/// </summary>	
	public class AddFriendMediator : ScreenMediator
	{
		/// <summary>
		/// Mediator constructor.
		/// </summary>
		public AddFriendMediator() { }

		/// <summary>
		/// The View to mediate.
		/// </summary>
		[Inject]
		public AddFriendView View { get; set; }

		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

        [Inject]
        public PlayerNameValidatorService NameValidator { get; set; }

        public override void OnRegister() 
		{
			base.OnRegister();

			View.OnSubmitButtonClickedSignal.AddListener(OnSubmitButtonClicked);
			View.OnNameTextChangedSignal.AddListener(OnNameTextChanged);

            // Add a custom onvalidate function to the InputField
            InputField inputField = View.NameEntryInput;
            // Returning '\0' from onValidateInput makes the InputField drop the typed character,
            // so only characters the validator accepts ever reach the text.
            inputField.onValidateInput += HandleCustomValidation;

			View.NameEntryInput.Select();
		}

        private char HandleCustomValidation(string text, int charindex, char addedchar)
        {
            if (NameValidator.IsCharacterValid(addedchar))
                return addedchar; 
            else
                return '\0';
        }

		void OnSubmitButtonClicked()
        {
            string playerName = View.GetNameText();

            // An invalid name does nothing here, and the message and controls stay as they were.
            if (NameValidator.IsNameValid(playerName))
			{
				View.SetMessageVisible(AddFriendMessage.Description);
				// Both controls are disabled before the request goes out, so the name cannot be
				// edited or resubmitted while the callback is pending.
				View.SubmitButtonSetInteractable(false);
				View.NameEntrySetInteractable(false);
				IxlaRiaWrapper.SendFriendRequest(playerName, HandleAddFriendCallback);
			}
		}

		private void HandleAddFriendCallback(NimbleCommands.NimbleCommandStatus status)
		{
			switch(status)
			{
				case NimbleCommands.NimbleCommandStatus.Success:
					AddFriendSuccess();
					break;
				case NimbleCommands.NimbleCommandStatus.FailInviteeAlreadyFriend:
					AddFriendAlready();
					break;
				case NimbleCommands.NimbleCommandStatus.FailInviteeIsSelf:
					AddFriendSelf();
					break;
				// Any status besides the three named ones is treated as a generic failure. Of the
				// result paths, only this one makes the controls interactable again.
				default:
					AddFriendFailure();
					break;
			}
		}

		void OnNameTextChanged(string newText)
		{
			if (null != View)
			{
				View.SetMessageVisible(AddFriendMessage.Description);
                // Submit availability is recomputed on every edit. For example, clearing the field
                // disables the button if the validator rejects an empty name, and the message
                // resets to the description.
                View.SubmitButtonSetInteractable(NameValidator.IsNameValid(View.GetNameText()));
			}
		}

		void AddFriendSuccess()
		{
			if (null != View)
			{
				View.SetMessageVisible(AddFriendMessage.Success);
				View.PlaySuccessfulCloseAnimation();
			}
		}

		void AddFriendAlready()
		{
			if (null != View)
			{
				View.OnInvalidFriendAddedSignal.Dispatch();
				View.SetMessageVisible(AddFriendMessage.Error_AlreadyFriend);
			}
		}

		void AddFriendSelf()
		{
			if (null != View)
			{
				View.OnInvalidFriendAddedSignal.Dispatch();
				View.SetMessageVisible(AddFriendMessage.Error_IsSelf);
			}
		}

		void AddFriendFailure()
		{
			if (View != null)
			{
				View.OnInvalidFriendAddedSignal.Dispatch();
                View.SetMessageVisible(AddFriendMessage.Error);
                View.SubmitButtonSetInteractable(true);
                View.NameEntrySetInteractable(true);
			}
		}

		public override void OnRemove() 
		{
			base.OnRemove();

			View.OnSubmitButtonClickedSignal.RemoveListener(OnSubmitButtonClicked);
			View.OnNameTextChangedSignal.RemoveListener(OnNameTextChanged);

			View = null;
		}
	}
}
