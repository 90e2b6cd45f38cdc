/*
 * Manages one reusable chat view and one profile view for friends. ShowPlayerChatView detaches the
 * previous friend's listeners, loads the view if needed, then subscribes to the new friend's
 * presence and chat-log signals and replays the stored log through OnMessageReceived, which builds
 * one bubble per event. SendMessage chooses among a channel send, a queued message plus channel
 * creation, and a direct chat-service send, based on the friend's channel and version. Closing a
 * view clears its field so the next request loads a fresh one.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

namespace IxlaRia
{
	public class PlayerChatController
	{
        [Inject]
        public IScreenLoader ScreenLoader { get; set; }

        [Inject]
        public ILocalizer Localizer { get; set; }
        
        [Inject]
        public NimbleChatService ChatService { get; set; }

        [Inject]
        public FriendRemoveScreenShowSignal FriendRemoveScreenShowSignal { get; set; }

        [Inject]
        public ChallengeShowScreenSignal ChallengeShowScreenSignal { get; set; }

        [Inject]
        public ChannelMessageSendSignal ChannelMessageSendSignal { get; set; }

        [Inject]
        public ChatLogDatabase ChatDatabase { private get; set; }

        [Inject]
        public FriendsDatabase FriendsDatabase { private get; set; }

        /// <summary>
        /// Kept so that CleanupPlayerChat can remove OnMessageReceived from the same signal it was
        /// added to.
        /// </summary>
        private ChatLogEventAddedSignal MessageReceivedSignal;

        private PlayerChatView PlayerChatView;

        private PlayerProfileView PlayerProfileView;

		public void ShowPlayerChatView(FriendRecord friendRecord)
		{
            CleanupPlayerChat();

            if( null == this.PlayerChatView )
            {
                CreatePlayerChatView();
            }

            // Checked again because creation may leave the field null; in that case no friend is
            // attached.
            if( null != this.PlayerChatView )
            {
                InitializePlayerChat(friendRecord);
            }
		}

        private void CreatePlayerChatView()
        {
            this.PlayerChatView = this.ScreenLoader.LoadScreenView<PlayerChatView>(PrefabPathConfigKey.PlayerChat);
            if( null != this.PlayerChatView )
            {
                // AddOnce pairs with OnPlayerChatClosed, which nulls the field so the next
                // ShowPlayerChatView loads a new view.
                this.PlayerChatView.OnViewClosedSignal.AddOnce(this.OnPlayerChatClosed);
            }
        }

        private void CleanupPlayerChat()
        {
            if( null != MessageReceivedSignal)
            {
                MessageReceivedSignal.RemoveListener(OnMessageReceived);
                MessageReceivedSignal = null;
            }

            if (null != this.PlayerChatView)
            {
                // Uses the view's current FriendRecord, which is the previous friend, so this
                // cleanup must run before InitializePlayerChat replaces it.
                this.PlayerChatView.FriendRecord.GetFriendPresenceUpdatedSignal().RemoveListener(this.OnPresenceUpdated);
                this.PlayerChatView.ClearAllMessages();
            }
        }

        private void InitializePlayerChat(FriendRecord friendRecord)
        {
            this.PlayerChatView.FriendRecord = friendRecord;
            this.PlayerChatView.FriendRecord.GetFriendPresenceUpdatedSignal().AddListener(this.OnPresenceUpdated);

            // Without a ChatDatabase no history is shown and no live messages arrive; only
            // presence updates are wired.
            if (this.ChatDatabase != null)
            {
                MessageReceivedSignal = ChatDatabase.GetEventAddedSignal(friendRecord.PersonaId);
                MessageReceivedSignal.AddListener(OnMessageReceived);

                IChatLog chatLog = ChatDatabase.GetChatLogForPersonaId(friendRecord.PersonaId);
                // History goes through the same handler as live events, so each stored entry
                // produces a bubble and, if it is not outgoing, marks the persona's messages read.
                for (int i = 0; i < chatLog.Log.Count; i++)
                {
                    this.OnMessageReceived(chatLog.Log[i]);
                }
            }
        }

        private void OnPresenceUpdated(FriendRecord friend)
        {
            this.PlayerChatView.SetStatusText(Localizer.GetLocalizedStringSafe(friend.PresenceStatus.LocalizedStatusMessage));
            this.PlayerChatView.SetOfflineMode(!friend.PresenceStatus.IsOnline);
            this.PlayerChatView.UpdateChallengeButton(friend.PresenceStatus.Challengeable);
        }

        private void OnMessageReceived(ChatEventRecord message)
        {
            // The sender name stays empty when FriendsDatabase is absent.
            string playerName = string.Empty;
            if (this.FriendsDatabase != null)
            {
                playerName = this.FriendsDatabase.GetDisplayNameForPersonaId(message.PersonaId);
            }

            // TEXT BUBBLE
            TextMessageView textBubbleView = null;
            // Example: Incoming plus SystemChatEvent uses the system prefab with no name, Incoming
            // plus DirectChatEvent uses the friend prefab with the name, and any other direction
            // uses the player prefab. An Incoming event of another type gets no bubble, yet
            // MessageAdded below still runs.
            if (message.EventDir == ChatEventRecord.ChatEventDirection.Incoming)
            {
                if (message.EventType == ChatEventRecord.ChatEventType.SystemChatEvent)
                {
                    textBubbleView = CreateTextMessage(PrefabPathConfigKey.ChatMessageSystem);
                }
                else if (message.EventType == ChatEventRecord.ChatEventType.DirectChatEvent)
                {
                    textBubbleView = CreateTextMessage(PrefabPathConfigKey.ChatMessageFriend);
                    textBubbleView.SetName(playerName);
                }
            }
            else
            {
                textBubbleView = CreateTextMessage(PrefabPathConfigKey.ChatMessagePlayer);
            }

            if( null != textBubbleView)
            {
                textBubbleView.SetMessage(message.Message);
                textBubbleView.SetTimeStamp(message.TimeStamp);
            }

            this.PlayerChatView.MessageAdded(message.EventDir, message.EventType);

            // Any non-outgoing event, including system ones, marks all of that persona's messages
            // read.
            if (ChatDatabase != null &&
                message.EventDir != ChatEventRecord.ChatEventDirection.Outgoing)
            {
                this.ChatDatabase.MarkAllMessagesAsRead(message.PersonaId);
            }
        }

		public void OnPlayerChatClosed()
		{
            CleanupPlayerChat();
            this.PlayerChatView = null;
        }

        public void SendMessage(FriendRecord friend, string message)
        {
            // Example routes: an existing channel sends through ChannelMessageSendSignal; no
            // channel with a version at or above ChannelSupportMinimumVersion creates one and
            // queues the text in ChatChannelPendingMessages, the store
            // ChatSendPendingMessagesCommand reads; an older version sends directly by PersonaId.
            if (friend.ChatChannel != null)
            {
                ChannelMessageSendSignal.Dispatch(friend, message);
            }
            else if (friend.IxlaRiaVersion.CompareTo(IxlaRiaConfig.ChannelSupportMinimumVersion) >= 0)
            {
                ChatService.CreateChatChannelWithFriendIfMissing(friend);
                QueuePendingMessage(friend, message);
            }
            else
            {
                ChatService.SendMessage(friend.PersonaId, message);
            }
        }

        private void QueuePendingMessage(FriendRecord friend, string message)
        {
            friend.ChatChannelPendingMessages.AddPendingMessage(friend.PersonaId, message);
        }

		private TextMessageView CreateTextMessage(PrefabPathConfigKey prefabPath )
		{
			// Needs an open PlayerChatView; bubbles are parented to its MessagesContainer in the
			// order events are handled.
			return this.ScreenLoader.LoadView<TextMessageView>(prefabPath, PlayerChatView.MessagesContainer);
		}

        public void ChallengePlayer(FriendRecord friend)
        {
            this.ChallengeShowScreenSignal.Dispatch(friend);
        }

		public void RemoveFriend( FriendRecord friend )
		{
			this.FriendRemoveScreenShowSignal.Dispatch(friend);
        }

        public void ShowProfileMenu(FriendRecord friendRecord)
        {
            // While a profile view is open, further calls are ignored, even for a different
            // friend.
            if (null == PlayerProfileView)
            {
                PlayerProfileView = this.ScreenLoader.LoadScreenView<PlayerProfileView>(PrefabPathConfigKey.PlayerProfile);
                if (null != PlayerProfileView)
                {
                    PlayerProfileView.OnViewClosedSignal.AddOnce(this.OnPlayerProfileClosed);
                    PlayerProfileView.FriendRecord = friendRecord;
                }
            }
        }

        public void OnPlayerProfileClosed()
        {
            PlayerProfileView = null;
        }

        public bool IsInChatWith(string personaId)
        {
            // False whenever no chat view is open.
            if (null != PlayerChatView && PlayerChatView.FriendRecord.PersonaId == personaId)
            {
                return true;
            }

            return false;
        }
    }
}
