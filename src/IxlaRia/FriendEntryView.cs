using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
	/// <summary>
	/// View for a friend entry.
	/// </summary>
	public class FriendEntryView : View
	{
		/// <summary>
		/// Selects which one of the chat, offline chat or remove buttons is shown.
		/// </summary>
		public enum ChatInterfaceState
		{
			ChatOnline,
			ChatOffline,
			UnderageOrUnknown,
			ChatDefault,
			Edit
		}

		[SerializeField]
		public Button ChatButton;

		[SerializeField]
		public Button RemoveFriendButton;

		[SerializeField]
		public Button ChallengeButton;

		[SerializeField]
		public Button ChatOfflineButton;

		[SerializeField]
		public Text Title;

        [SerializeField]
        public Text Status;

        [SerializeField]
        public Text ChatMessage;

		/// <summary>
		/// Created in Awake, so they are null until Awake has run and the mediator can bind to
		/// them.
		/// </summary>
		public Signal OnChatButtonPressedSignal;
		public Signal OnRemoveFriendPressedSignal;
		public Signal OnChallengeButtonPressedSignal;

        private FriendRecord FriendEntryData;

		/// <summary>
		/// The max size of the previously sent chat message to be displayed.
		/// </summary>			
		[SerializeField]		
		public int MaxChatMessageLength = 30;

        public FriendEntryView() {}
        /// <summary>
        /// Clears the chat text so a reused entry does not keep the previous friend's message.
        /// </summary>
        public void Setup(FriendRecord entryData)
        {
            FriendEntryData = entryData;
            Title.text = entryData.DisplayName;
			ChatMessage.text = string.Empty;
        }

		public FriendRecord GetFriendRecord()
		{
			return FriendEntryData;
		}

		/// <summary>
		/// Update the chat button information
		/// </summary>
		public void SetChatInterfaceState(ChatInterfaceState state)
		{
			// Hides all three first, so exactly one is shown for each listed state.
			ViewUtils.SetActiveSafe(ChatButton, false);
			ViewUtils.SetActiveSafe(ChatOfflineButton, false);
			ViewUtils.SetActiveSafe(RemoveFriendButton, false);

			switch(state)
			{
			case ChatInterfaceState.ChatOnline:
				{
					ViewUtils.SetActiveSafe(ChatButton, true);
					break;
				}

			case ChatInterfaceState.ChatOffline:
				{
					ViewUtils.SetActiveSafe(ChatOfflineButton, true);
					break;
				}

			case ChatInterfaceState.UnderageOrUnknown:
				{
					ViewUtils.SetActiveSafe(RemoveFriendButton, true);
					break;
				}
			}
		}

		public void UpdateChallengeButton(bool isActive)
		{
			ChallengeButton.interactable = isActive;
		}

		/// <summary>
		/// Update this friend's last sent chat message.
		/// </summary>
		/// <param name="message">The new message text to display.</param>
		public void UpdateChatMessage(string message)
		{
			if(ChatMessage != null)
			{
				ChatMessage.text = message;
			}
		}

		/// <summary>
		/// Update the display on whether there are unread messages in the chat to this
		/// friend.
		/// </summary>
		/// <param name="hasUnreadMessages">Specifies whether the conversation has unread messages.</param>
		public void SetChatMessagesUnreadState(bool hasUnreadMessages)
		{
			ChatMessage.fontStyle = hasUnreadMessages ? FontStyle.Bold : FontStyle.Normal;
		}

		/// <summary>
		/// Update the status message for this friend.
		/// </summary>
		/// <param name="status">The message to display in the status area.</param>
		public void UpdateStatusMessage(string status)
		{
			if(Status != null)
			{
				Status.text = status;
			}
		}

		protected override void Awake()
		{
			base.Awake();

            OnChatButtonPressedSignal = new Signal();
            OnRemoveFriendPressedSignal = new Signal();
            OnChallengeButtonPressedSignal = new Signal();

			ViewUtils.BindSignalToButton(ChatButton, OnChatButtonPressedSignal);
			ViewUtils.BindSignalToButton(RemoveFriendButton, OnRemoveFriendPressedSignal);
			ViewUtils.BindSignalToButton(ChallengeButton, OnChallengeButtonPressedSignal);
			// The offline chat button fires the same signal as the online one; the mediator
			// handles both the same way.
			ViewUtils.BindSignalToButton(ChatOfflineButton, OnChatButtonPressedSignal);
        }

        protected override void OnDestroy()
        {
			ChatButton.onClick.RemoveAllListeners();
			RemoveFriendButton.onClick.RemoveAllListeners();
			ChallengeButton.onClick.RemoveAllListeners();
			ChatOfflineButton.onClick.RemoveAllListeners();

			base.OnDestroy();
		}
	}
}
