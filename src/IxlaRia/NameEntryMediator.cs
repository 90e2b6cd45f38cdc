/*
 * Mediates the name entry screen. It filters typed characters, enables submit only for valid
 * names, hands submissions to the controller, and maps the returned status to a close or an error
 * message. When the platform user is authenticated, the input starts with that user's name.
 */
using UnityEngine;
using UnityEngine.UI;
using ProtoBuf.Meta;
using strange.extensions.mediation.impl;

namespace IxlaRia
{
	public class NameEntryMediator : ScreenMediator
	{
		[Inject]
		public NameEntryView View { get; set; }
		
		[Inject]
		public NameEntryController Controller { get; set; }
		[Inject]
		public PlayerNameValidatorService NameValidator { get; set; }

		[Inject]
		public IxlaRiaUser IxlaRiaUser { get; set; }

		public NameEntryMediator()
		{
		}


		public override void OnRegister()
		{
			base.OnRegister();

			View.OnSubmitButtonClickedSignal.AddListener(OnSubmitButtonClicked);
			View.OnNameTextChangedSignal.AddListener(OnNameTextChanged);
			// This handler runs for every typed character, before the text changes.
			View.NameEntryInput.onValidateInput += HandleCustomValidation;
			View.NameEntryInput.Select();

			if (Social.localUser.authenticated == true)
			{
				View.NameEntryInput.text = Social.localUser.userName;
			}

		}

		private char HandleCustomValidation( string text, int charindex, char addedchar )
		{
			// Returning '\0' makes the input field drop the character, so invalid characters never
			// reach the text.
			return NameValidator.IsCharacterValid( addedchar ) ? addedchar : new char();
		}

		private void OnSubmitButtonClicked()
		{
			Controller.SubmitName(View.GetNameText(), SubmitNameCallback);
		}
		
		private void OnNameTextChanged(string newText)
		{
			// Any edit resets the message to the description and recomputes from the full current
			// text whether submit is allowed, which also re-enables the button after a failed
			// submit.
			View.SetMessageVisible(NameEntryMessage.Description);
			View.SubmitButtonSetInteractable(NameValidator.IsNameValid(View.GetNameText()));
		}

		private void SubmitNameCallback(NimbleCommands.NimbleCommandStatus status)
		{
			// Unity's == treats a destroyed view as null, so a reply arriving after the screen
			// closed is ignored.
			if(View != null)
			{
				switch(status)
				{
				case NimbleCommands.NimbleCommandStatus.Success:
					View.OnCloseButtonClickedSignal.Dispatch();
					break;
				case NimbleCommands.NimbleCommandStatus.FailPersonaNameDuplicate:
					View.OnDuplicateNameEnteredSignal.Dispatch();
					View.SetMessageVisible(NameEntryMessage.Duplicate);
					break;
				case NimbleCommands.NimbleCommandStatus.FailPersonaNameNotAllowed:
					View.OnInvalidNameEnteredSignal.Dispatch();
					View.SetMessageVisible(NameEntryMessage.NotAllowed);
					break;
				case NimbleCommands.NimbleCommandStatus.FailPersonaNameWrongLength:
					View.OnWrongLengthNameEnteredSignal.Dispatch();
					View.SetMessageVisible(NameEntryMessage.WrongLength);
					break;
				case NimbleCommands.NimbleCommandStatus.FailNotConnected:
					View.OnNotConnectedSignal.Dispatch();
					View.SetMessageVisible(NameEntryMessage.NotConnected);
					break;
				// Any other status is shown as a generic error.
				default:
					View.OnInvalidNameEnteredSignal.Dispatch();
					View.SetMessageVisible(NameEntryMessage.Error);
					break;
				}
			}
		}
		
		public override void OnRemove()
		{
			base.OnRemove();
			View.OnSubmitButtonClickedSignal.RemoveListener(OnSubmitButtonClicked);
			View.OnNameTextChangedSignal.RemoveListener(OnNameTextChanged);
		}
	}
}
