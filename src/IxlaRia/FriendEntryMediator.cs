using strange.extensions.mediation.impl;

namespace IxlaRia
{
	/// <summary>
	/// Mediator for a friend entry.
	/// </summary>
	public class FriendEntryMediator : Mediator
	{
        public FriendEntryMediator() {}
        /// <summary>
        /// The FriendEntryView to mediate.
        /// </summary>
        [Inject]
        public FriendEntryView View { get; set; }

        [Inject]
        public ChatShowViewSignal ChatShowViewSignal { get; set; }

        [Inject]
        public FriendRemoveScreenShowSignal FriendRemoveScreenShowSignal { get; set; }

        [Inject]
		public ChallengeShowScreenSignal ChallengeShowScreenSignal { get; set; }

        /// <summary>
        /// Access to the database containing persisted chat logs.
        /// </summary>
        [Inject]
        public ChatLogDatabase ChatLogDatabase {private get; set;}

        [Inject]
        public ILocalizer Localizer { get; set; }

		/// <summary>
		/// Handle to a signal that dispatches an event when a new message for this friend record has been recieved.
		/// This is updated and passed to the view.
		/// </summary>
		private ChatLogEventAddedSignal MessageRecievedSignal;

		/// <summary>
		/// Handle to a signal that dispatches an event when the number of unread messages for this friend record
		/// has changed.
		/// This is updated and passed to the view.
		/// </summary>
		private ChatLogUnreadMessageCountChangedSignal MessageUnreadCountChangedSignal;

		/// <summary>
		/// See parent class. Initialize the mediator.
		/// </summary>
		public override void OnRegister()
		{
			base.OnRegister();

			View.OnChatButtonPressedSignal.AddListener(OnChatButtonClicked);
			View.OnRemoveFriendPressedSignal.AddListener(OnRemoveFriendButtonClicked);
			View.OnChallengeButtonPressedSignal.AddListener(OnChallengeButtonClicked);

            // The record comes from Setup, so Setup must have run before this mediator registers.
            FriendRecord friendRecord = View.GetFriendRecord();
            friendRecord.GetFriendPresenceUpdatedSignal().AddListener(PresenceStatusUpdated);

			// Without a chat database no chat listeners are added; OnRemove's null checks cover
			// that case.
			if(this.ChatLogDatabase != null)
			{
				MessageRecievedSignal = ChatLogDatabase.GetEventAddedSignal(friendRecord.PersonaId);
				MessageRecievedSignal.AddListener(OnMessageReceived);

				MessageUnreadCountChangedSignal = ChatLogDatabase.GetUnreadMessageCountChangedSignal(friendRecord.PersonaId);
				MessageUnreadCountChangedSignal.AddListener(OnUnreadMessageCountChanged);

				IChatLog log = ChatLogDatabase.GetChatLogForPersonaId(friendRecord.PersonaId);
				// An empty log leaves the message text empty as set by Setup.
				if(log.Log.Count > 0)
				{
					ChatEventRecord msg = null;

					// Find the most recent non SystemIncoming log
					for(int msgIndex = log.Log.Count-1; msgIndex >= 0 ; --msgIndex)
					{
						msg = log.Log[msgIndex];
						if (!msg.IsSystemIncoming())
                        {
                            break;
                        }
					}
						
					OnMessageReceived(msg);
				}

			}
        
			// Shows the current status straight away instead of waiting for the first presence
			// change.
			PresenceStatusUpdated(friendRecord);
		}

		/// <summary>
        /// Adjust the display to reflect the new unread chat message count.
		/// </summary>
		/// <param name="log">The current chat log for this friend.</param>
		private void OnUnreadMessageCountChanged(IChatLog log)
		{
			// Bold while the conversation has at least one unread message.
			View.SetChatMessagesUnreadState(log.CountUnread > 0);
		}

		/// <summary>
		/// Respond to player's presence changing, update this friend's status.
		/// </summary>
		/// <param name="friend">The friend to update the status for.</param>
		private void PresenceStatusUpdated(FriendRecord friend)
		{
			View.UpdateStatusMessage(Localizer.GetLocalizedStringSafe(friend.PresenceStatus.LocalizedStatusMessage));
		}

		/// <summary>
        /// Respond to a new chat message being received.
		/// </summary>
        /// <param name="message">The new chat message to display.</param>
		private void OnMessageReceived(ChatEventRecord message)
		{
			if (message == null || message.IsSystemIncoming())
            {
                return;
            }

			string chatMessageText = message.Message;

			// Strip down the new chat message to fit
			if(chatMessageText.Length > View.MaxChatMessageLength)
			{
				chatMessageText = string.Format("{0}{1}",chatMessageText.Substring(0,View.MaxChatMessageLength),"...");
			}

			View.UpdateChatMessage(chatMessageText);

			// Only incoming messages change the unread style; the player's own messages leave it
			// as it was.
			if(!message.IsOutgoing())
			{
				View.SetChatMessagesUnreadState(!message.HasBeenRead);
			}
		}

		/// <summary>
		/// Respond to the chat message button being clicked by sending a signal requesting to view or create a
        /// chat view.
        /// </summary>
        private void OnChatButtonClicked()
		{
            this.ChatShowViewSignal.Dispatch(View.GetFriendRecord());
		}

		/// <summary>
		/// Respond to the remove friend button being clicked by sending a signal requesting to view the remove friend screen.
        /// </summary>
        private void OnRemoveFriendButtonClicked()
		{
            this.FriendRemoveScreenShowSignal.Dispatch(View.GetFriendRecord());
		}

		/// <summary>
		/// Respond to the challenge button being clicked by sending a signal requesting to show the challenge screen.
        /// </summary>
        private void OnChallengeButtonClicked()
		{
			this.ChallengeShowScreenSignal.Dispatch(View.GetFriendRecord());
		}

        /// <summary>
		/// See parent class. Remove all remaining event listeners.
		/// </summary>
		public override void OnRemove()
		{
            // Listeners are removed in reverse of registration, before base.OnRemove.
            View.GetFriendRecord().GetFriendPresenceUpdatedSignal().RemoveListener(PresenceStatusUpdated);

            //Cleanup listeners made for the record's chat log
			if (MessageUnreadCountChangedSignal != null)
			{
				MessageUnreadCountChangedSignal.RemoveListener(OnUnreadMessageCountChanged);
			}

			if(MessageRecievedSignal != null)
			{
				MessageRecievedSignal.RemoveListener(OnMessageReceived);
			}

            View.OnChatButtonPressedSignal.RemoveListener(OnChatButtonClicked);
			View.OnRemoveFriendPressedSignal.RemoveListener(OnRemoveFriendButtonClicked);
			View.OnChallengeButtonPressedSignal.RemoveListener(OnChallengeButtonClicked);
			base.OnRemove();
		}
		
	}		
}
