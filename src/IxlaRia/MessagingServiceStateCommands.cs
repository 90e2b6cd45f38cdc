namespace IxlaRia
{
	using strange.extensions.command.impl;
	using strange.extensions.signal.impl;

	public class MessagingServiceReceivedChannelsInfoSignal : Signal<NimbleBridge_MessagingChannel[]> {}

	/// <summary>
	/// Both services receive the same channel array, chat first and then challenge.
	/// </summary>
	public class MessagingServiceReceivedChannelsInfoCommand : Command
	{
		public MessagingServiceReceivedChannelsInfoCommand() {}

		[Inject]
		public NimbleBridge_MessagingChannel[] Channels { get; set; }

		[Inject]
		public NimbleChatService ChatService { get; set; }

		[Inject]
		public NimbleServiceChallengeService ChallengeService { get; set; }

		public override void Execute()
		{
			ChatService.OnConnect(Channels);
			ChallengeService.OnConnect(Channels);
		}
	}

	public class MessagingServiceReceivedChatInvitationSignal : Signal<NimbleBridge_MessagingService.ChatInvitation> {}

	public class MessagingServiceReceivedChatInvitationCommand : Command
	{
		public MessagingServiceReceivedChatInvitationCommand() {}

		[Inject]
		public NimbleBridge_MessagingService.ChatInvitation ChatInvitation { private get; set; }

		[Inject]
		public NimbleChatService ChatService { get; set; }
		
		public override void Execute()
		{
			// The invitation's channel is passed with an empty string as the second argument.
			ChatService.OnChannelReceived(ChatInvitation.channel, string.Empty);
		}
	}

	// This command exists until we have reworked the Social System flow so that FriendsService fetches all data before 
	// firing off event notifying the completion of data fetch. (For now, friend data is fetched in waves. And this command
	// is notified from the last wave of fetched data.
	public class SubscribeToChannelOnFriendOnlineCommand : Command
	{
		public SubscribeToChannelOnFriendOnlineCommand() {}

		[Inject]
		public FriendRecord EntryData { get; set; }

		[Inject]
		public NimbleChatService ChatService { get; set; }

		/// <summary>
		/// A friend without a channel yet is skipped. Nothing subscribes until a channel exists.
		/// </summary>
		public override void Execute()
		{
			if (EntryData.ChatChannel != null)
			{
				// Funnel all online notifications through here so that we don't have to maintain a subscribers list...
				ChatService.SubscribeToChannel(EntryData.ChatChannel, EntryData);
			}
		}
	}

	/// <summary>
	/// Lets the chat service re-sync its channels whenever a friends fetch succeeds.
	/// </summary>
	public class UpdateChannelsOnFriendsReceivedCommand : Command
	{
		public UpdateChannelsOnFriendsReceivedCommand() {}

		[Inject]
		public NimbleChatService ChatService { get; set; }

		public override void Execute()
		{
			ChatService.FriendsListUpdated();
		}
	}
}
