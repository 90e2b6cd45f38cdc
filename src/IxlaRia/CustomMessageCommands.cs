/*
 * Routes an incoming custom message by its custom type to the chat service, to the challenge
 * service, or to a channel re-creation step. A message is handled only when the friends database
 * is injected and lists its author. Anything else, including a message whose type matches none of
 * the three, is dropped.
 */
namespace IxlaRia
{
	using System;
	using strange.extensions.command.impl;
	using strange.extensions.signal.impl;

	public class CustomMessageReceivedSignal : Signal<NimbleBridge_CustomMessage> {}

	public class CustomMessageReceivedCommand : Command
	{
		public CustomMessageReceivedCommand() {}

		[Inject]
		public NimbleBridge_CustomMessage Message { get; set; }

		[Inject]
		public NimbleChatService ChatService { get; set; }

		[Inject]
		public NimbleServiceChallengeService ChallengeService { get; set; }

		[Inject]
		public FriendsDatabase FriendsDatabase { private get; set; }
		
		public override void Execute()
		{
			string debug = string.Format("Message handled: Author Id : {0}\nCustom Type : {1}\nPayload: {2}\n",
				Message.GetAuthorUserId(),
				Message.GetCustomType(),
				Message.GetPayload());

			if (FriendsDatabase != null && FriendsDatabase.IsKeyPresentInFriendsMap(Message.GetAuthorUserId()))
			{
				if (Message.GetCustomType() == ChatService.MessageCustomType)
				{
					ChatService.DispatchMessageReceived(Message);
				}
				else if (Message.GetCustomType() == ChallengeService.MessageCustomType)
				{
					ChallengeService.DispatchMessageReceived(Message);
				}
				else if (Message.GetCustomType() == ChatService.ReconnectChannelMessageType)
				{
					// A reconnect request, such as the one the message send command dispatches,
					// makes the chat service create a channel with the sending friend if one is
					// missing.
					FriendRecord fromFriend = FriendsDatabase.GetRecordForPersonaId(Message.GetAuthorUserId());
					ChatService.CreateChatChannelWithFriendIfMissing(fromFriend);
				}
			}
		}
	}
}
