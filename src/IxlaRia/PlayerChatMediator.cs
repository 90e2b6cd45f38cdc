/*
 * Mediates the one-to-one chat screen. It listens to the view's button, text and friend-record
 * signals and to friend removal, and refreshes the header from the friend record. Typed characters
 * are filtered through PlayerChatValidatorService, and sends, challenges and profile requests are
 * handed to PlayerChatController. OnRegister and OnRemove add and remove the view and
 * friend-removal listeners in pairs.
 */
using BravoNor.Application;
using BravoNor.Core;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{ 
	public class PlayerChatMediator : ScreenMediator
	{
        [Inject]
        public PlayerChatView View { private get; set; }

        [Inject]
        public PlayerChatController Controller { private get; set; }

        [Inject]
        public FriendRemoveSignal FriendRemoveSignal { private get; set; }

        [Inject]
        public ILocalizer Localizer { private get; set; }

        [Inject]
        public PlayerChatValidatorService PlayerChatValidatorService { private get; set; }

        [Inject]
        public ChatSendPendingMessagesSignal ChatSendPendingMessagesSignal { private get; set; }

        [Inject]
        public SocialNetworkConnectionGateSignal SocialNetworkConnectionGateSignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            View.OnChallengeButtonClickedSignal.AddListener(OnChallengeButtonClicked);
            View.OnProfileButtonClickedSignal.AddListener(OnProfileButtonClicked);
            View.OnSubmitButtonClickedSignal.AddListener(OnSubmitButtonClicked);
            View.OnMessageChangedSignal.AddListener(OnMessageTextChanged);
            View.OnFriendRecordSetSignal.AddListener(OnFriendRecordSet);

            FriendRemoveSignal.AddListener(OnFriendRemoved);
            View.MessageInput.onValidateInput += HandleCustomValidation;
            // Applies a friend record that was assigned before this mediator registered, since the
            // set signal had no listener at that time.
            OnFriendRecordSet();
        }

        /// <summary>
        /// Hooked to InputField.onValidateInput. Returning '\0' makes the field drop the typed
        /// character, so only characters the validator accepts are inserted.
        /// </summary>
        private char HandleCustomValidation(string text, int charIndex, char addedChar)
        {
            if (PlayerChatValidatorService.IsCharacterValid(addedChar)) 
            {
                return addedChar;
            }
            return '\0';
        }

        public override void OnRemove()
        {
            base.OnRemove();
            FriendRemoveSignal.RemoveListener(OnFriendRemoved);
            View.OnFriendRecordSetSignal.RemoveListener(OnFriendRecordSet);
            View.OnChallengeButtonClickedSignal.RemoveListener(OnChallengeButtonClicked);
            View.OnProfileButtonClickedSignal.RemoveListener(OnProfileButtonClicked);
            View.OnSubmitButtonClickedSignal.RemoveListener(OnSubmitButtonClicked);
            View.OnMessageChangedSignal.RemoveListener(OnMessageTextChanged);
        }

        private void OnFriendRecordSet()
        {
            // The record may be unset or cleared, because the view's setter dispatches on every
            // assignment, including null.
            if (View.FriendRecord == null)
            {
                return;
            }

            View.SetTitleText(View.FriendRecord.DisplayName);

            string presenceStatus = View.FriendRecord.PresenceStatus.LocalizedStatusMessage;
            // The status message from the presence data is used as a localization key, and
            // GetLocalizedStringSafe turns it into display text.
            presenceStatus = Localizer.GetLocalizedStringSafe(presenceStatus);
            View.SetStatusText(presenceStatus);

            // Offline disables input and submit. Challenge availability follows the presence
            // data's Challengeable flag.
            View.SetOfflineMode(!View.FriendRecord.PresenceStatus.IsOnline);
            View.UpdateChallengeButton(View.FriendRecord.PresenceStatus.Challengeable);
        }

        private void OnSubmitButtonClicked()
        {
            string newMessage = View.GetTextMessage();
            // Null or empty text sends nothing and leaves the input untouched.
            if (string.IsNullOrEmpty(newMessage))
            {
                return;
            }

			// The pending-messages signal for this friend is dispatched before the new message
			// goes to the controller. The input is cleared only after both.
			ChatSendPendingMessagesSignal.Dispatch(View.FriendRecord);	
			Controller.SendMessage(View.FriendRecord, newMessage);
			View.ResetInputField();
        }

        private void OnChallengeButtonClicked()
        {
            Controller.ChallengePlayer(View.FriendRecord);
        }

        private void OnProfileButtonClicked()
        {
            Controller.ShowProfileMenu(View.FriendRecord);
        }

        private void OnMessageTextChanged(string newText)
        {
            // Submit is enabled only when the friend is online and the text is non-empty. For
            // example, typing "hi" while offline keeps it disabled.
            View.SubmitButtonSetInteractable(!View.IsOffline && newText.Length > 0);
        }

        /// <summary>
        /// Closes on any friend removal. The removed friend argument is not compared with the
        /// friend of the open chat.
        /// </summary>
        void OnFriendRemoved(FriendRecord friend)
        {
            View.Close();
        }
	}
}
