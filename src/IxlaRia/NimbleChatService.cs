/*
 * Tracks messaging channels and links each one to a friend record. The friend's persona ID comes
 * from the channel name, or from the fetched member list when the channel has no name. Chat and
 * custom messages become ChatEventRecords dispatched as sent or received, only for COPPA-compliant
 * users. A channel is subscribed only while its friend is online, and a successful subscribe
 * triggers a history fetch.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxlaRia
{
	public class NimbleChatService : INimbleMessagingBase
	{
		/// <summary>
		/// Holds every channel passed to OnChannelReceived, linked or not; FriendsListUpdated links
		/// or prunes these entries later.
		/// </summary>
		private readonly List<NimbleBridge_MessagingChannel> OpenChannels = new List<NimbleBridge_MessagingChannel>();
		public string MessageCustomType
		{
			get
			{
				return "chat";
			}
		}
		public string ReconnectChannelMessageType
		{
			get
			{
				return "reconnectRequest";
			}
		}
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper
		{
			private get;
			set;
		}
		[Inject]
		public NimbleCommands.NimbleMessageChatSendSignal NimbleMessageChatSendSignal
		{
			private get;
			set;
		}
		[Inject]
		public IxlaRiaUser IxlaRiaUser
		{
			private get;
			set;
		}
		[Inject]
		public OnChatMessageReceivedSignal OnChatMessageReceivedSignal
		{
			private get;
			set;
		}
		[Inject]
		public ChannelHistoryFetchSignal ChannelHistoryFetchSignal
		{
			private get;
			set;
		}
		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig
		{
			private get;
			set;
		}
		[Inject]
		public FriendsDatabase FriendsDatabase
		{
			private get;
			set;
		}
		[Inject]
		public OnSentDirectChatMessageSignal OnSentDirectChatMessageSignal
		{
			private get;
			set;
		}
		/// <summary>
		/// A message written by the local persona becomes an outgoing record addressed to
		/// friend.PersonaId; any other message becomes an incoming record. doAgeCheck only affects
		/// incoming messages; without it, flag is false.
		/// </summary>
		public void DispatchChatMessageReceived(NimbleBridge_ChatMessage nimbleChatMessage, FriendRecord friend, bool doAgeCheck = false)
		{
			if (!this.IxlaRiaUser.IsCoppaCompliant)
			{
				return;
			}
			ChatEventRecord chatEventRecord;
			if (nimbleChatMessage.GetAuthorUserId() == IxlaRiaUser.StaticPersonaID)
			{
				chatEventRecord = ChatEventRecord.CreateOutgoingDirectMsg(friend.PersonaId, nimbleChatMessage.GetText(), nimbleChatMessage.GetTimestamp());
				this.OnSentDirectChatMessageSignal.Dispatch(chatEventRecord);
			}
			else
			{
				bool flag = doAgeCheck && this.IsAnOldMessage(nimbleChatMessage.GetTimestamp());
				chatEventRecord = ChatEventRecord.CreateDirectMsg(nimbleChatMessage.GetAuthorUserId(), nimbleChatMessage.GetText(), nimbleChatMessage.GetTimestamp(), flag);
				chatEventRecord.MessageId = nimbleChatMessage.GetMessageId();
				this.OnChatMessageReceivedSignal.Dispatch(chatEventRecord, flag);
			}
		}
		/// <summary>
		/// Custom messages are always treated as incoming and never as old, and their payload is
		/// used as the text.
		/// </summary>
		public void DispatchMessageReceived(NimbleBridge_CustomMessage customMessage)
		{
			if (!this.IxlaRiaUser.IsCoppaCompliant)
			{
				return;
			}
			ChatEventRecord chatEventRecord = ChatEventRecord.CreateDirectMsg(customMessage.GetAuthorUserId(), customMessage.GetPayload(), customMessage.GetTimestamp(), false);
			chatEventRecord.MessageId = customMessage.GetMessageId();
			this.OnChatMessageReceivedSignal.Dispatch(chatEventRecord, false);
		}
		/// <summary>
		/// Compares a whole-second age with a float limit. With a limit of 60, a message stamped 61
		/// seconds ago is old, and one stamped exactly 60 seconds ago is not.
		/// </summary>
		public bool IsAnOldMessage(long timestamp)
		{
			return TimeHelper.GetUtcNowUnixTimeInSeconds() - timestamp > this.IxlaRiaConfig.GetFloat(GeneralConfigKey.ChatToasterMaxAgeSeconds);
		}
		public void SendMessage(string userId, string message)
		{
			// The callback OnSendMessage ignores the status, so this method reports no send
			// result.
			this.NimbleMessageChatSendSignal.Dispatch(new NimbleCommands.NimbleMessageData(userId, message, this.MessageCustomType), new NimbleCommands.NimbleCommandDelegate(this.OnSendMessage));
		}
		private void OnSendMessage(NimbleCommands.NimbleCommandStatus status)
		{
		}
		public void OnConnect(NimbleBridge_MessagingChannel[] channels)
		{
			this.OnChannelsReceived(channels);
		}
		/// <summary>
		/// A null array is ignored. Each channel gets an empty name hint, so unnamed channels fall
		/// back to fetching their members.
		/// </summary>
		private void OnChannelsReceived(NimbleBridge_MessagingChannel[] channels)
		{
			if (channels == null)
			{
				return;
			}
			for (int i = 0; i < channels.Length; i++)
			{
				NimbleBridge_MessagingChannel channel = channels[i];
				this.OnChannelReceived(channel, string.Empty);
			}
		}
		/// <summary>
		/// Entries are set to null inside the loop and removed only afterwards, so indices stay
		/// valid while iterating. A named channel with no matching friend is left; an unassigned friend
		/// gets the channel.
		/// </summary>
		public void FriendsListUpdated()
		{
			for (int i = 0; i < this.OpenChannels.Count; i++)
			{
				// Unnamed channels are skipped here, even if OnChannelReceived linked them using a
				// name built from their members.
				if (this.OpenChannels[i] != null && !string.IsNullOrEmpty(this.OpenChannels[i].Name))
				{
					string personaIdFromChannelName = this.GetPersonaIdFromChannelName(this.OpenChannels[i].Name);
					if (this.FriendsDatabase != null)
					{
						FriendRecord recordForPersonaId = this.FriendsDatabase.GetRecordForPersonaId(personaIdFromChannelName);
						if (recordForPersonaId == null)
						{
							this.LeaveChannel(this.OpenChannels[i]);
							this.OpenChannels[i] = null;
						}
						else if (recordForPersonaId.ChatChannel == null)
						{
							recordForPersonaId.ChatChannel = this.OpenChannels[i];
						}
					}
				}
			}
			this.OpenChannels.RemoveAll(new Predicate<NimbleBridge_MessagingChannel>(this.IsChannelNull));
		}
		private bool IsChannelNull(NimbleBridge_MessagingChannel channel)
		{
			return channel == null;
		}
		/// <summary>
		/// Adds the channel once, then picks a name in this order: Name, then optionalChannelName.
		/// If both are empty, it fetches the members and returns; the member callback then
		/// re-enters with "first,second". For example, members ["me","pal"] give "me,pal", which
		/// resolves to "pal".
		/// </summary>
		public void OnChannelReceived(NimbleBridge_MessagingChannel channel, string optionalChannelName = "")
		{
			// Keeps the channel from being stored twice when the member callback re-enters with
			// it.
			if (!this.OpenChannels.Contains(channel))
			{
				this.OpenChannels.Add(channel);
			}
			string text = channel.Name;
			if (string.IsNullOrEmpty(text))
			{
				if (optionalChannelName == string.Empty)
				{
					channel.FetchMembers(new NimbleBridge_MessagingChannel.FetchMembersCallback(this.UpdateChannelWithMembersCallback));
					return;
				}
				text = optionalChannelName;
			}
			string personaIdFromChannelName = this.GetPersonaIdFromChannelName(text);
			if (this.FriendsDatabase != null)
			{
				FriendRecord recordForPersonaId = this.FriendsDatabase.GetRecordForPersonaId(personaIdFromChannelName);
				if (recordForPersonaId != null)
				{
					// If the friend already has a different linked channel, that channel is left
					// and its listener dropped before the new one replaces it.
					if (recordForPersonaId.ChatChannel != null && recordForPersonaId.ChatChannel.ChannelId != channel.ChannelId)
					{
						this.LeaveChannel(recordForPersonaId);
					}
					// An offline friend still gets the channel linked below, but is not
					// subscribed, so no history fetch happens for them.
					if (recordForPersonaId.PresenceStatus.IsOnline)
					{
						this.SubscribeToChannel(channel, recordForPersonaId);
					}
					recordForPersonaId.ChatChannel = channel;
				}
			}
		}
		/// <summary>
		/// Creates the friend's listener once and reuses it. If the subscribe succeeds, the channel
		/// is linked when the friend has none, and a history fetch is dispatched. A null channel
		/// does nothing.
		/// </summary>
		public void SubscribeToChannel(NimbleBridge_MessagingChannel channel, FriendRecord friendRecord)
		{
			if (channel == null)
			{
				return;
			}
			if (friendRecord.ChannelListernerInstance == null)
			{
				friendRecord.ChannelListernerInstance = new ChatChannelListener();
				friendRecord.ChannelListernerInstance.FriendRecord = friendRecord;
				friendRecord.ChannelListernerInstance.ChatService = this;
			}
			channel.Subscribe(new NimbleBridge_MessagingChannel.ChannelCallback((NimbleBridge_Error subscribeResponse) =>
			{
				if (NimbleErrorUtilities.IsSuccess(subscribeResponse))
				{
					if (friendRecord.ChatChannel == null)
					{
						friendRecord.ChatChannel = channel;
					}
					this.ChannelHistoryFetchSignal.Dispatch(friendRecord);
				}
			}), friendRecord.ChannelListernerInstance);
		}
		/// <summary>
		/// Leaves only channels linked to friend records; unlinked entries in OpenChannels are not
		/// left, and the list is not cleared.
		/// </summary>
		public void LeaveOpenChannels()
		{
			if (this.FriendsDatabase != null)
			{
				List<FriendRecord> friendsRecords = this.FriendsDatabase.GetFriendsRecords();
				for (int i = 0; i < friendsRecords.Count; i++)
				{
					this.LeaveChannel(friendsRecords[i]);
				}
			}
		}
		public void LeaveChannel(FriendRecord friend)
		{
			if (friend.ChatChannel != null)
			{
				this.LeaveChannel(friend.ChatChannel);
				friend.ChatChannel = null;
				friend.ChannelListernerInstance = null;
			}
		}
		public void LeaveChannel(NimbleBridge_MessagingChannel channelToLeave)
		{
			channelToLeave.Unsubscribe(new NimbleBridge_MessagingChannel.ChannelCallback((NimbleBridge_Error response) =>
			{
			}));
			channelToLeave.Leave(new NimbleBridge_MessagingChannel.ChannelCallback((NimbleBridge_Error response) =>
			{
			}));
		}
		/// <summary>
		/// A failed fetch does nothing. With no members, or only the local persona, the channel is
		/// left; a single other member keeps it unlinked. Otherwise only the first two members form
		/// the name, so ["me","pal","x"] gives "me,pal".
		/// </summary>
		private void UpdateChannelWithMembersCallback(NimbleBridge_MessagingChannel channel, string[] members, NimbleBridge_Error response)
		{
			if (!NimbleErrorUtilities.IsSuccess(response))
			{
				return;
			}
			if (members.Length < 2)
			{
				if (members.Length == 0 || (members.Length == 1 && this.IxlaRiaUser.PersonaID == members[0]))
				{
					channel.Leave(new NimbleBridge_MessagingChannel.ChannelCallback((NimbleBridge_Error leaveError) =>
					{
					}));
				}
				return;
			}
			string firstMember = members[0];
			string secondMember = members[1];
			this.OnChannelReceived(channel, firstMember + "," + secondMember);
		}
		/// <summary>
		/// Returns whichever of the first two comma-separated parts is not the local persona.
		/// "me,pal" and "pal,me" both give "pal", and "solo" is returned whole. If the first part
		/// is not the local persona, it is returned as is.
		/// </summary>
		private string GetPersonaIdFromChannelName(string channelName)
		{
			string[] array = channelName.Split(new char[]
			{
				','
			});
			if (array.Length < 2)
			{
				return channelName;
			}
			return (!(array[0] == this.IxlaRiaUser.PersonaID)) ? array[0] : array[1];
		}
		/// <summary>
		/// Requests a chat with only the friend's persona ID. The callback ignores the result and
		/// links nothing, so ChatChannel stays null here.
		/// </summary>
		public void CreateChatChannelWithFriendIfMissing(FriendRecord friendRecord)
		{
			if (friendRecord.ChatChannel == null)
			{
				this.CreateChatChannel(friendRecord.PersonaId);
			}
		}
		private void CreateChatChannel(string friendPersonaId)
		{
			List<string> list = new List<string>();
			list.Add(friendPersonaId);
			this.IxlaRiaWrapper.NimbleMessagingServiceWrapper.InitiateChat(list, new NimbleBridge_MessagingService.GenericCallback((NimbleBridge_Error error) =>
			{
			}));
		}
	}
}
