/*
 * Loads a friend's recent channel messages and replays the ones not yet in the local chat log.
 * Execute starts an asynchronous fetch of up to 50 messages. The callback copies them into a list
 * and sorts it by timestamp. It then hands each unseen chat message to the chat service and
 * finally tells the friend record the fetch is done.
 */
namespace IxlaRia
{
	using System;
	using System.Collections.Generic;
	using strange.extensions.command.impl;
	using strange.extensions.signal.impl;

	public class ChannelHistoryFetchSignal : Signal<FriendRecord> {}

	public class ChannelHistoryFetchCommand : Command
	{
		public ChannelHistoryFetchCommand() {}

		[Inject]
		public FriendRecord FriendRecord { private get; set; }

		[Inject]
		public NimbleChatService ChatService { private get; set; }

		[Inject]
		public ChatLogDatabase ChatDatabase { private get; set; }

		public override void Execute()
		{
			if (FriendRecord.ChatChannel == null || FriendRecord.ShouldFetchChannelHistory == false)
			{
				return;
			}

			FriendRecord.ChatChannel.FetchMessageHistory(50, FetchMessagesCallback);
		}

		private void FetchMessagesCallback(NimbleBridge_MessagingChannel channel, NimbleBridge_MessagingMessage[] messages, NimbleBridge_Error response)
		{
			// On a failed fetch the callback returns early, so ChannelHistoryFetched is not called
			// for this attempt.
			if (!NimbleErrorUtilities.IsSuccess(response))
			{
				string reason = response.GetReason();
				return;
			}

			List<NimbleBridge_MessagingMessage> messagesList = new List<NimbleBridge_MessagingMessage>();
			for (int i = 0; i < messages.Length; i++)
			{
				messagesList.Add(messages[i]);
			}

			// Sorting ascending means dispatch runs oldest first; fetched timestamps 30, 10, 20 go
			// out as 10, 20, 30.
			messagesList.Sort(CompareTimestamps);

			for (int i = 0; i < messagesList.Count; i++)
			{
				// Notification and other non-chat messages are skipped; the dispatch passes true
				// as the last argument, where the live channel listener passes false.
				if (messagesList[i] is NimbleBridge_ChatMessage && !HasMessageBeenLogged((NimbleBridge_ChatMessage)messagesList[i]))
				{
					ChatService.DispatchChatMessageReceived((NimbleBridge_ChatMessage)messagesList[i], FriendRecord, true);
				}
			}

			FriendRecord.ChannelHistoryFetched();
		}

		private int CompareTimestamps(NimbleBridge_MessagingMessage first, NimbleBridge_MessagingMessage second)
		{
			if (first.GetTimestamp() < second.GetTimestamp())
			{
				return -1;
			}

			return 1;
		}

		private bool HasMessageBeenLogged(NimbleBridge_ChatMessage message)
		{
			// With no chat database injected, every fetched chat message counts as unseen and is
			// dispatched.
			if (ChatDatabase != null)
			{
				IChatLog chatLog = ChatDatabase.GetChatLogForPersonaId(FriendRecord.PersonaId);
				List<ChatEventRecord> logEntries = chatLog.Log;
				for (int j = 0; j < logEntries.Count; j++)
				{
					if (IsMessageFound(message, logEntries[j]))
					{
						return true;
					}
				}
			}
			return false;
		}

		private bool IsMessageFound(NimbleBridge_ChatMessage message, ChatEventRecord logEntry)
		{
			// The local persona's own messages match on equal text and timestamps less than 5
			// apart, so 1000 and 1004 match but 1000 and 1005 do not; other authors match on
			// message id alone.
			if (message.GetAuthorUserId() == IxlaRiaUser.StaticPersonaID)
			{
				// Without a unique message id, own messages are matched by text and timestamp.
				return string.Equals(message.GetText(), logEntry.Message) && Math.Abs(message.GetTimestamp() - logEntry.TimeStamp) < 5;
			}
			else
			{
				return string.Equals(message.GetMessageId(), logEntry.MessageId);
			}
		}
	}
}
