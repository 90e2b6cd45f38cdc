// Stands in for the platform SDK's (Nimble) messaging service, whose bridge in the game
// (001_BravoNor/src/NimbleBridge_MessagingService.cs) calls into the SDK's native library, which is
// not here. There is no chat server: a signed-in persona connects to no channels and receives no
// messages or invitations; sending, starting a chat and joining a world chat answer "not available".
using System;
using System.Collections.Generic;

public class NimbleBridge_MessagingService
{
	private static readonly NimbleBridge_MessagingService instance = new NimbleBridge_MessagingService();

	private NimbleBridge_MessagingService()
	{
	}

	public struct ChatInvitation
	{
		public NimbleBridge_MessagingChannel channel;
		public string fromUserId;
		public List<String> members;
	}

	public class ChatInvitationReceivedListener
	{
		internal ChatInvitationReceivedListener()
		{
		}
	}

	public class MessageReceivedListener
	{
		internal MessageReceivedListener()
		{
		}
	}

	public delegate void ChannelAssignCallback(NimbleBridge_MessagingChannel channel, NimbleBridge_Error error);

	public delegate void ChatInvitationReceivedCallback(ChatInvitation invitation);

	public delegate void ConnectCallback(NimbleBridge_MessagingChannel[] channels, NimbleBridge_Error error);

	public enum DisconnectionReason
	{
		EXPLICIT_DISCONNECT,
		APP_SUSPENDED,
		USER_ID_CHANGE,
		CONNECTION_ERROR
	}

	public delegate void GenericCallback(NimbleBridge_Error error);

	public delegate void MessageReceivedCallback(NimbleBridge_MessagingMessage message);

	public struct WorldChatRequest
	{
		public string worldChatName;
	}

	public static NimbleBridge_MessagingService GetComponent()
	{
		return instance;
	}

	public ChatInvitationReceivedListener AddChatInvitationReceivedListener(ChatInvitationReceivedCallback callback)
	{
		return new ChatInvitationReceivedListener();
	}

	public void RemoveChatInvitationReceivedListener(ChatInvitationReceivedListener listener)
	{
	}

	public MessageReceivedListener AddMessageReceivedListener(MessageReceivedCallback callback)
	{
		return new MessageReceivedListener();
	}

	public void RemoveMessageReceivedListener(MessageReceivedListener listener)
	{
	}

	public void Connect(ConnectCallback callback, NimbleBridge_MessagingNotificationListener listener)
	{
		FetchChannelList(callback);
	}

	public void Disconnect()
	{
	}

	public void Attach()
	{
	}

	public void Detach()
	{
	}

	public void FetchChannelList(ConnectCallback callback)
	{
		NimbleBridge_Error error = NimbleBridge_Later.SignedInOrNotAvailable();
		NimbleBridge_Later.Run(() => callback(new NimbleBridge_MessagingChannel[0], error));
	}

	public void InitiateChat(List<String> userIds, GenericCallback callback)
	{
		NimbleBridge_Later.Run(() => callback(NimbleBridge_Error.NotAvailable("chat")));
	}

	public void AssignWorldChat(WorldChatRequest worldChatRequest, ChannelAssignCallback callback)
	{
		NimbleBridge_Later.Run(() => callback(null, NimbleBridge_Error.NotAvailable("chat")));
	}

	public void SendMessage(NimbleBridge_MessagingMessage message, GenericCallback callback)
	{
		NimbleBridge_Later.Run(() => callback(NimbleBridge_Error.NotAvailable("chat")));
	}
}
