/*
 * Registers the friends feature with the injection context: four singletons, seven
 * view-to-mediator pairs and eight signal-to-command bindings. Two different signals both run
 * ChatSendPendingMessagesCommand.
 */
namespace IxlaRia
{
	/// <summary>
	/// Maps all the relevant friends and invites views.
	/// </summary>
	public class FriendsViewBinder : BinderHelper
	{
		public override void BindInjections()
		{
			BindTypeToSingleton<OnFriendInviteReceivedSignal>();
			BindTypeToSingleton<AcceptFriendInviteSignal>();
			BindTypeToSingleton<DeclineFriendInviteSignal>();
			// As a singleton, FriendsMenuController shares one View and one UseEntryLimit across
			// every command that injects it.
			BindTypeToSingleton<FriendsMenuController>();
		}

		public override void BindMediators()
		{
			BindViewToMediator<FriendsMenuHeaderView, FriendsMenuHeaderMediator>();
			BindViewToMediator<AddFriendView, AddFriendMediator>();
			BindViewToMediator<LoginUpsellView, LoginUpsellMediator>();
			BindViewToMediator<RemoveFriendView, RemoveFriendMediator>();

			// Each list entry view created by FriendsMenuController gets its own mediator.
			BindViewToMediator<FriendEntryView, FriendEntryMediator>();
			BindViewToMediator<FriendInvitationEntryView, FriendInvitationEntryMediator>();
			BindViewToMediator<FriendsMenuView, FriendsMenuMediator>();
		}

		public override void BindCommands()
		{
			BindSignalToCommand<DownloadAndCacheImageDataSignal, DownloadAndCacheImageDataCommand>();
			BindSignalToCommand<FetchAllFriendsAndInvitesSignal, FetchAllFriendsAndInvitesCommand>();
			BindSignalToCommand<FriendScreenSetVisibilitySignal, FriendScreenSetVisibilityCommand>();
			BindSignalToCommand<FriendAddScreenShowSignal, FriendAddScreenShowCommand>();
			BindSignalToCommand<FriendRemoveScreenShowSignal, FriendRemoveScreenShowCommand>();
			BindSignalToCommand<OnFriendChatChannelAdded, ChatSendPendingMessagesCommand>();
			BindSignalToCommand<ChatSendPendingMessagesSignal, ChatSendPendingMessagesCommand>();
			BindSignalToCommand<FriendScreenCheatAddEntrySignal, FriendScreenAddCheatEntriesCommand>();
		}
	}
}
