/*
 * Registers the three messaging services as singletons and ties six signals to their commands,
 * while BindMediators binds nothing. BindCommands reads EnableMessagingService once from the
 * shared config and passes the same flag to every binding. The config must therefore be
 * initialized, with any override applied, before this method runs.
 */
namespace IxlaRia
{
	using Carrot;

	public class MessagingServiceBinder : BinderHelper
	{
		public MessagingServiceBinder() {}

		public override void BindInjections()
		{
			BindTypeToSingleton<NimbleMessagingService>();
			BindTypeToSingleton<NimbleChatService>();
			BindTypeToSingleton<NimbleServiceChallengeService>();
		}

		public override void BindMediators()
		{
		}

		public override void BindCommands()
		{
			var enabled = IxlaRiaConfig.Instance.GetBool(GeneralConfigKey.EnableMessagingService);
			BindSignalToCommand<CustomMessageReceivedSignal, CustomMessageReceivedCommand>(enabled);
			BindSignalToCommand<MessagingServiceReceivedChannelsInfoSignal, MessagingServiceReceivedChannelsInfoCommand>(enabled);
			BindSignalToCommand<MessagingServiceReceivedChatInvitationSignal, MessagingServiceReceivedChatInvitationCommand>(enabled);
			BindSignalToCommand<OnAnonymousFriendsFetchedSignal, UpdateChannelsOnFriendsReceivedCommand>(enabled);
			BindSignalToCommand<ChannelMessageSendSignal, ChannelMessageSendCommand>(enabled);
			BindSignalToCommand<ChannelHistoryFetchSignal, ChannelHistoryFetchCommand>(enabled);
		}
	}
}
