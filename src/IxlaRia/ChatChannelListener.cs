/*
 * Handles live traffic on one friend's chat channel. Notification messages update the friend's
 * connected flag, and chat messages are passed on to the chat service. Both properties are set
 * from outside and are dereferenced on every message, so they must be assigned before messages
 * arrive.
 */
namespace IxlaRia
{
	public class ChatChannelListener : NimbleBridge_MessagingChannelListener
	{
		public ChatChannelListener() {}

		public FriendRecord FriendRecord { get; set; }
		public NimbleChatService ChatService { get; set; }

		public void OnMessageReceived(NimbleBridge_MessagingChannel channel, NimbleBridge_MessagingMessage message)
		{
			if (message.GetMessageType() == NimbleBridge_MessageType.NOTIFICATION_MESSAGE)
			{
				NimbleBridge_NotificationMessage notification = (NimbleBridge_NotificationMessage)message;
				if (notification.GetNotificationType() == NimbleBridge_NotificationType.USER_LEFT ||
					notification.GetNotificationType() == NimbleBridge_NotificationType.USER_DISCONNECTED)
				{
					// Note: It is the views responsibility to balk on delete if there is an open chat log associated with
					// this channel
					FriendRecord.IsConnectedToChatChannel = false;
				}
				else if (notification.GetNotificationType() == NimbleBridge_NotificationType.USER_JOINED ||
					notification.GetNotificationType() == NimbleBridge_NotificationType.UNKNOWN)
				{
					// An UNKNOWN notification is treated like a join and marks the friend as
					// connected.
					FriendRecord.IsConnectedToChatChannel = true;
				}
			}
			else if (message is NimbleBridge_ChatMessage)
			{
				// Passes false as the last argument, where the history fetch passes true.
				ChatService.DispatchChatMessageReceived((NimbleBridge_ChatMessage)message, FriendRecord, false);
			}
		}
	}
}
