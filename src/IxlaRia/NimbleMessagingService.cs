/*
 * Manages the messaging connection and a connected flag, and turns connection results into
 * signals. Connect, RetryConnect and Reconnect do nothing while connected, and each sets the flag
 * and dispatches channels on success. Only Connect's success registers the invitation and message
 * listeners. Only Reconnect reports failure with a retry signal instead of the setup-failed
 * signal. Lost connections clear the flag and raise the connection-lost signal.
 */
namespace IxlaRia
{
	public class NimbleMessagingService : NimbleBridge_MessagingNotificationListener
	{
		/// <summary>
		/// Set true in the three success callbacks and false by Disconnect and lost connections.
		/// The public setter can change it either way, which decides whether the connect methods
		/// run.
		/// </summary>
		private bool isConnected;
		/// <summary>
		/// Handles returned when the listeners were added, kept so the same listeners can be
		/// removed later.
		/// </summary>
		private NimbleBridge_MessagingService.MessageReceivedListener messageReceivedListener;
		private NimbleBridge_MessagingService.ChatInvitationReceivedListener chatInvitationReceivedListener;
		[Inject]
		public ReconnectOnSocketConnectionLostSignal OnSocketConnectionLostSignal
		{
			get;
			set;
		}
		[Inject]
		public SetupMessagingServiceFailedSignal SetupMessagingServiceFailedSignal
		{
			get;
			set;
		}
		[Inject]
		public MessagingServiceConnectedSignal MessagingServiceConnectedSignal
		{
			get;
			set;
		}
		[Inject]
		public RetryMessagingServiceReconnectSignal RetryMessagingServiceReconnectSignal
		{
			get;
			set;
		}
		[Inject]
		public MessagingServiceReconnectedSignal MessagingServiceReconnectedSignal
		{
			get;
			set;
		}
		[Inject]
		public MessagingServiceReceivedChannelsInfoSignal MessagingServiceReceivedChannelsInfoSignal
		{
			get;
			set;
		}
		[Inject]
		public MessagingServiceReceivedChatInvitationSignal MessagingServiceReceivedChatInvitationSignal
		{
			get;
			set;
		}
		[Inject]
		public CustomMessageReceivedSignal CustomMessageReceivedSignal
		{
			get;
			set;
		}
		public bool IsMessagingServiceConnected
		{
			get
			{
				return this.isConnected;
			}
			set
			{
				this.isConnected = value;
			}
		}
		public void Connect()
		{
			if (this.isConnected)
			{
				return;
			}
			// The flag is set only in the callback, so two calls made before it arrives both reach
			// the wrapper's Connect.
			IxlaRiaWrapper.Instance.NimbleMessagingServiceWrapper.Connect(new NimbleBridge_MessagingService.ConnectCallback(this.OnConnect), this);
		}
		public void RetryConnect()
		{
			if (this.isConnected)
			{
				return;
			}
			// OnRetryConnect adds no listeners. After a Disconnect has removed them, messages and
			// invitations are not forwarded until Connect succeeds.
			IxlaRiaWrapper.Instance.NimbleMessagingServiceWrapper.Connect(new NimbleBridge_MessagingService.ConnectCallback(this.OnRetryConnect), this);
		}
		public void Reconnect()
		{
			if (this.isConnected)
			{
				return;
			}
			IxlaRiaWrapper.Instance.NimbleMessagingServiceWrapper.Connect(new NimbleBridge_MessagingService.ConnectCallback(this.OnReconnect), this);
		}
		public void Disconnect()
		{
			// Listeners are removed before the wrapper disconnects, and the flag is cleared
			// without waiting for any callback.
			this.UnsubscribeMessageListener();
			IxlaRiaWrapper.Instance.NimbleMessagingServiceWrapper.Disconnect();
			this.isConnected = false;
		}
		private void SubscribeMessageListener()
		{
			// Removing first means a repeat subscribe does not leave the old listeners registered
			// next to the new ones.
			this.UnsubscribeMessageListener();
			this.chatInvitationReceivedListener = IxlaRiaWrapper.Instance.NimbleMessagingServiceWrapper.AddChatInvitationReceivedListener(new NimbleBridge_MessagingService.ChatInvitationReceivedCallback(this.OnChatInvitationReceived));
			this.messageReceivedListener = IxlaRiaWrapper.Instance.NimbleMessagingServiceWrapper.AddMessageReceivedListener(new NimbleBridge_MessagingService.MessageReceivedCallback(this.OnMessageReceived));
		}
		private void UnsubscribeMessageListener()
		{
			if (this.chatInvitationReceivedListener != null)
			{
				IxlaRiaWrapper.Instance.NimbleMessagingServiceWrapper.RemoveChatInvitationReceivedListener(this.chatInvitationReceivedListener);
				this.chatInvitationReceivedListener = null;
			}
			if (this.messageReceivedListener != null)
			{
				IxlaRiaWrapper.Instance.NimbleMessagingServiceWrapper.RemoveMessageReceivedListener(this.messageReceivedListener);
				this.messageReceivedListener = null;
			}
		}
		private void OnConnect(NimbleBridge_MessagingChannel[] channels, NimbleBridge_Error response)
		{
			if (NimbleErrorUtilities.IsSuccess(response))
			{
				this.isConnected = true;
				this.SubscribeMessageListener();
				this.MessagingServiceConnectedSignal.Dispatch();
				this.MessagingServiceReceivedChannelsInfoSignal.Dispatch(channels);
				return;
			}
			this.SetupMessagingServiceFailedSignal.Dispatch();
		}
		private void OnRetryConnect(NimbleBridge_MessagingChannel[] channels, NimbleBridge_Error response)
		{
			if (NimbleErrorUtilities.IsSuccess(response))
			{
				this.isConnected = true;
				this.MessagingServiceConnectedSignal.Dispatch();
				this.MessagingServiceReceivedChannelsInfoSignal.Dispatch(channels);
				return;
			}
			this.SetupMessagingServiceFailedSignal.Dispatch();
		}
		private void OnReconnect(NimbleBridge_MessagingChannel[] channels, NimbleBridge_Error response)
		{
			if (NimbleErrorUtilities.IsSuccess(response))
			{
				this.isConnected = true;
				this.MessagingServiceReconnectedSignal.Dispatch();
				this.MessagingServiceReceivedChannelsInfoSignal.Dispatch(channels);
				return;
			}
			// A failed reconnect dispatches the retry signal instead of the setup-failed signal.
			this.RetryMessagingServiceReconnectSignal.Dispatch();
		}
		public void OnChatInvitationReceived(NimbleBridge_MessagingService.ChatInvitation invitation)
		{
			this.MessagingServiceReceivedChatInvitationSignal.Dispatch(invitation);
		}
		/// <summary>
		/// Only custom messages are forwarded; any other message type is dropped here.
		/// </summary>
		public void OnMessageReceived(NimbleBridge_MessagingMessage message)
		{
			if (message.GetMessageType() == NimbleBridge_MessageType.CUSTOM_MESSAGE)
			{
				NimbleBridge_CustomMessage customMessage = (NimbleBridge_CustomMessage)(object)message;
				this.CustomMessageReceivedSignal.Dispatch(customMessage);
				return;
			}
		}
		public void OnConnectionError(NimbleBridge_Error response)
		{
			// Only these four codes count as a lost connection; any other error leaves the flag
			// and signals unchanged.
			int code = (int)response.GetCode();
			if (code == 107 || code == 108 || code == 109 || code == 110)
			{
				this.isConnected = false;
				this.OnSocketConnectionLostSignal.Dispatch();
				return;
			}
		}
		public void OnDisconnect(NimbleBridge_MessagingService.DisconnectionReason reason)
		{
			// Only CONNECTION_ERROR clears the flag and signals the loss; explicit disconnects,
			// app suspension and user changes leave the flag unchanged.
			switch (reason)
			{
			case NimbleBridge_MessagingService.DisconnectionReason.EXPLICIT_DISCONNECT:
				break;
			case NimbleBridge_MessagingService.DisconnectionReason.APP_SUSPENDED:
				break;
			case NimbleBridge_MessagingService.DisconnectionReason.USER_ID_CHANGE:
				break;
			case NimbleBridge_MessagingService.DisconnectionReason.CONNECTION_ERROR:
				this.isConnected = false;
				this.OnSocketConnectionLostSignal.Dispatch();
				break;
			default:
				break;
			}
		}
	}
}
