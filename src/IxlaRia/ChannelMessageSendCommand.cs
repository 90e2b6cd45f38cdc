/*
 * Sends one chat message to a friend's channel and resends it after growing delays when the send
 * fails. Execute first requests a channel reconnect if the record is marked disconnected, then
 * sends. It calls Retain so the command stays alive for the asynchronous callback. The callback
 * either schedules a delayed resend through the routine runner or calls Release once the send
 * succeeds or the configured retry limit is exceeded.
 */
namespace IxlaRia
{
	using System.Collections;
	using IRoutineRunner = BravoNor.Engine.Utilities.IRoutineRunner;
	using UnityEngine;
	using strange.extensions.command.impl;
	using strange.extensions.signal.impl;

	public class ChannelMessageSendSignal : Signal<FriendRecord, string> {}

	public class ChannelMessageSendCommand : Command
	{
		private int retryCount = 0;

		public ChannelMessageSendCommand() {}

		[Inject]
		public FriendRecord FriendRecord { get; set; }

		[Inject]
		public string Message { get; set; }

		[Inject]
		public NimbleChatService ChatService { private get; set; }

		[Inject]
		public NimbleCommands.NimbleMessageChatSendSignal NimbleMessageChatSendSignal { private get; set; }

		[Inject]
		public IRoutineRunner RoutineRunner { private get; set; }

		[Inject]
		public IIxlaRiaConfig IxlaRiaConfig { private get; set; }

		private float waitTime = 0.5f;
		private float RetryWaitTimeIncrement = 2.0f;

		public override void Execute()
		{
			if(FriendRecord.IsConnectedToChatChannel == false)
			{
				// The reconnect callback ignores its status, and the send below goes ahead without
				// waiting for the reconnect.
				RequestReconnectChannel(FriendRecord.PersonaId, (status) => { });
			}

			retryCount = 0;
			NimbleBridge_ChatMessage message = new NimbleBridge_ChatMessage(Message);
			FriendRecord.ChatChannel.SendMessage(message, OnSendChannelMessageDone);
			Retain();
		}

		private void RequestReconnectChannel(string userId, NimbleCommands.NimbleCommandDelegate callback)
		{
			NimbleMessageChatSendSignal.Dispatch(new NimbleCommands.NimbleMessageData(userId, userId, ChatService.ReconnectChannelMessageType), callback);
		}

		private void OnSendChannelMessageDone(NimbleBridge_MessagingChannel channel, NimbleBridge_MessagingMessage message, NimbleBridge_Error response)
		{
			if (!NimbleErrorUtilities.IsSuccess(response))
			{
				retryCount++;
				if (retryCount <= IxlaRiaConfig.GetInt(GeneralConfigKey.ChatSendMessageRetryLimit))
				{
					// Each failure doubles the delay before resending, so with the default limit
					// of 5 the waits are 1, 2, 4, 8 and 16 seconds, and a sixth failure releases
					// the command instead.
					waitTime = waitTime * RetryWaitTimeIncrement;
					RoutineRunner.StartCoroutine(RetrySendMessageAfterDelay(waitTime, channel, message));
				}
				else
				{
					Release();
				}
			}
			else
			{
				Release();
			}
		}

		private IEnumerator RetrySendMessageAfterDelay(float delay, NimbleBridge_MessagingChannel channel, NimbleBridge_MessagingMessage message)
		{
			yield return new WaitForSeconds(delay);
			channel.SendMessage(message, OnSendChannelMessageDone);
		}
	}
}
