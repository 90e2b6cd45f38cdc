// Stands in for the platform SDK's (Nimble) identity and social services: Nexus sign-in, Facebook and
// Google connectors, friends and inbox notification services, the inbox, and the messaging data types.
// A plain stand-in: it signs nobody in of its own accord (only a test may sign a persona in, with
// NexusService.SignIn), has no friends, messages or inbox content,
// and answers requests that need an account with a "not available" error.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SimpleJSON;

public class NimbleBridge_NexusService
{
	public class StatusInfo
	{
		public enum Status
		{
			OFFLINE,
			AUTHENTICATING,
			READY,
			UNAVAILABLE
		}

		public Status status;
		public NimbleBridge_Error error;
		public bool hasPersonaConflict;
		public bool hasPersonaIdChanged;
	}

	public delegate void StatusUpdateCallback(StatusInfo statusInfo);
	public delegate void PersonaCallback(NimbleBridge_NexusPersona persona, NimbleBridge_Error error);
	public delegate void PersonasCallback(Dictionary<string, NimbleBridge_NexusPersona> personas, NimbleBridge_Error error);
	public delegate void PersonaListCallback(NimbleBridge_NexusPersona[] personas, NimbleBridge_Error error);
	public delegate void PersonaConflictCallback(NimbleBridge_NexusPersonaConflictResolver resolver);
	public delegate void DisplayNameCallback(string displayName, NimbleBridge_Error error);

	public class StatusUpdateListener
	{
		internal StatusUpdateListener(StatusUpdateCallback callback)
		{
			Callback = callback;
		}

		internal StatusUpdateCallback Callback { get; private set; }
	}

	private static readonly NimbleBridge_NexusService instance = new NimbleBridge_NexusService();
	private readonly List<StatusUpdateListener> listeners = new List<StatusUpdateListener>();
	private readonly StatusInfo statusInfo = new StatusInfo { status = StatusInfo.Status.OFFLINE, error = NimbleBridge_Error.None };

	public static NimbleBridge_NexusService GetComponent()
	{
		return instance;
	}

	// Starts the service; nobody is signed in by it. As the SDK does, it reports its status to the
	// status listeners afterwards (on the next frame of the main thread), not within this call.
	public NimbleBridge_Error Initialize(string anonymousSecretKey, PersonaConflictCallback callback)
	{
		NimbleBridge_Later.Run(Publish);
		return NimbleBridge_Error.None;
	}

	private void Publish()
	{
		foreach (StatusUpdateListener listener in listeners.ToArray())
		{
			listener.Callback(statusInfo);
		}
	}

	public StatusInfo GetStatusInfo()
	{
		return statusInfo;
	}

	public StatusUpdateListener AddStatusUpdateListener(StatusUpdateCallback callback)
	{
		var listener = new StatusUpdateListener(callback);
		listeners.Add(listener);
		return listener;
	}

	public void RemoveStatusUpdateListener(StatusUpdateListener listener)
	{
		listeners.Remove(listener);
	}

	private NimbleBridge_NexusPersona persona;
	private string accessToken;

	// The native services stand-in serves a signed-in persona only.
	[System.Runtime.InteropServices.DllImport("NimbleCInterface")]
	private static extern void NimbleStandIn_setSignedIn(bool value);

	// Only a test's own call signs a persona in (an empty persona signs it out again); the stand-in
	// never does so of its own accord.
	public void SignIn(NimbleBridge_NexusPersona signedIn, string token)
	{
		persona = signedIn;
		accessToken = token;
		statusInfo.status = string.IsNullOrEmpty(signedIn.personaId) ? StatusInfo.Status.OFFLINE : StatusInfo.Status.READY;
		NimbleStandIn_setSignedIn(!string.IsNullOrEmpty(signedIn.personaId));
		Publish();
	}

	public NimbleBridge_NexusPersona GetPersona()
	{
		return persona;
	}

	public string GetDisplayName()
	{
		return persona.displayName;
	}

	public string GetAccessToken()
	{
		return accessToken;
	}

	public HashSet<string> GetLoggedInAuthenticators()
	{
		return new HashSet<string>();
	}

	public void RequestPersona(PersonaCallback callback)
	{
		if (string.IsNullOrEmpty(persona.personaId))
		{
			callback(new NimbleBridge_NexusPersona(), NimbleBridge_Error.NotAvailable("sign-in"));
			return;
		}
		callback(persona, NimbleBridge_Error.None);
	}

	public void RequestPersonaForPersonaIds(HashSet<string> personaIds, PersonasCallback callback)
	{
		callback(new Dictionary<string, NimbleBridge_NexusPersona>(), NimbleBridge_Error.NotAvailable("sign-in"));
	}

	public void RequestPersonaForFriends(string authenticatorType, HashSet<string> friendIds, PersonasCallback callback)
	{
		callback(new Dictionary<string, NimbleBridge_NexusPersona>(), NimbleBridge_Error.NotAvailable("sign-in"));
	}

	public void RequestPersonaForDisplayName(string displayName, PersonaListCallback callback)
	{
		callback(new NimbleBridge_NexusPersona[0], NimbleBridge_Error.NotAvailable("sign-in"));
	}

	// The signed-in persona keeps the name it is given.
	public void SetDisplayName(string displayName, DisplayNameCallback callback)
	{
		if (string.IsNullOrEmpty(persona.personaId))
		{
			callback(null, NimbleBridge_Error.NotAvailable("sign-in"));
			return;
		}
		persona.displayName = displayName;
		callback(displayName, NimbleBridge_Error.None);
	}
}

public class NimbleBridge_Facebook2
{
	public enum State
	{
		FACEBOOK_LOGGED_OUT,
		FACEBOOK_LOGGED_IN
	}

	public delegate void RequestCallback(JSONNode data, NimbleBridge_Error error);
	public delegate void StateChangedCallback(State state);

	public class StateChangedListener
	{
		internal StateChangedListener(StateChangedCallback callback)
		{
			Callback = callback;
		}

		internal StateChangedCallback Callback { get; private set; }
	}

	private static readonly NimbleBridge_Facebook2 instance = new NimbleBridge_Facebook2();
	private readonly List<StateChangedListener> listeners = new List<StateChangedListener>();

	public static NimbleBridge_Facebook2 GetComponent()
	{
		return instance;
	}

	public StateChangedListener AddStateChangedListener(StateChangedCallback callback)
	{
		var listener = new StateChangedListener(callback);
		listeners.Add(listener);
		return listener;
	}

	public void RemoveStateChangedListener(StateChangedListener listener)
	{
		listeners.Remove(listener);
	}

	public State GetState()
	{
		return State.FACEBOOK_LOGGED_OUT;
	}

	public string GetAccessToken()
	{
		return null;
	}

	public void Login(string[] permissions, RequestCallback callback)
	{
		callback(null, NimbleBridge_Error.NotAvailable("Facebook sign-in"));
	}

	public void Logout()
	{
	}

	public void RequestFriends(Dictionary<string, string> parameters, RequestCallback callback)
	{
		callback(null, NimbleBridge_Error.NotAvailable("Facebook"));
	}

	public void RequestUserInfo(Dictionary<string, string> parameters, RequestCallback callback)
	{
		callback(null, NimbleBridge_Error.NotAvailable("Facebook"));
	}
}

public class NimbleBridge_FacebookConnectorService
{
	private static readonly NimbleBridge_FacebookConnectorService instance = new NimbleBridge_FacebookConnectorService();

	public static NimbleBridge_FacebookConnectorService GetComponent()
	{
		return instance;
	}

	// Nobody is signed in to Facebook, so there is no account to connect.
	public void Connect(string accessToken)
	{
	}
}

public class NimbleBridge_GoogleConnectorService
{
	private static readonly NimbleBridge_GoogleConnectorService instance = new NimbleBridge_GoogleConnectorService();

	public static NimbleBridge_GoogleConnectorService GetComponent()
	{
		return instance;
	}
}

// The notification channels connect; with no server, no notification ever arrives.
public class NimbleBridge_FriendsNotificationService
{
	public enum NotificationType
	{
		FRIEND_INVITE,
		ACCEPT_FRIEND_INVITE,
		REJECT_FRIEND_INVITE,
		REMOVE_FRIEND
	}

	public class FriendsNotification
	{
		public NotificationType type;
		public string fromPersonaId;
		public string fromDisplayName;
	}

	public delegate void ConnectCallback(NimbleBridge_Error error);

	public class NotificationListener
	{
		internal Action<FriendsNotification> Callback;
	}

	public class DisconnectedListener
	{
		internal Action<NimbleBridge_MessagingService.DisconnectionReason> Callback;
	}

	private static readonly NimbleBridge_FriendsNotificationService instance = new NimbleBridge_FriendsNotificationService();

	public static NimbleBridge_FriendsNotificationService GetComponent()
	{
		return instance;
	}

	public void Connect(ConnectCallback callback)
	{
		NimbleBridge_Error error = NimbleBridge_Later.SignedInOrNotAvailable();
		NimbleBridge_Later.Run(() => callback(error));
	}

	public void Disconnect()
	{
	}

	public NotificationListener AddFriendsNotificationListener(Action<FriendsNotification> callback)
	{
		return new NotificationListener { Callback = callback };
	}

	public void RemoveFriendsNotificationListener(NotificationListener listener)
	{
	}

	public DisconnectedListener AddFriendsDisconnectedListener(Action<NimbleBridge_MessagingService.DisconnectionReason> callback)
	{
		return new DisconnectedListener { Callback = callback };
	}

	public void RemoveFriendsDisconnectedListener(DisconnectedListener listener)
	{
	}
}

public class NimbleBridge_InboxNotificationService
{
	public enum NotificationType
	{
		NEW_INBOX_MESSAGE
	}

	public class InboxNotification
	{
		public NotificationType type;
	}

	public delegate void ConnectCallback(NimbleBridge_Error error);
	public delegate void NotificationCallback(InboxNotification notification);
	public delegate void DisconnectedCallback(NimbleBridge_MessagingService.DisconnectionReason reason);

	public class NotificationListener
	{
		internal NotificationCallback Callback;
	}

	public class DisconnectedListener
	{
		internal DisconnectedCallback Callback;
	}

	private static readonly NimbleBridge_InboxNotificationService instance = new NimbleBridge_InboxNotificationService();

	public static NimbleBridge_InboxNotificationService GetComponent()
	{
		return instance;
	}

	public void Connect(ConnectCallback callback)
	{
		NimbleBridge_Error error = NimbleBridge_Later.SignedInOrNotAvailable();
		NimbleBridge_Later.Run(() => callback(error));
	}

	public void Disconnect()
	{
	}

	public NotificationListener AddInboxNotificationListener(NotificationCallback callback)
	{
		return new NotificationListener { Callback = callback };
	}

	public void RemoveInboxNotificationListener(NotificationListener listener)
	{
	}

	public DisconnectedListener AddInboxDisconnectedListener(DisconnectedCallback callback)
	{
		return new DisconnectedListener { Callback = callback };
	}

	public void RemoveInboxDisconnectedListener(DisconnectedListener listener)
	{
	}
}

// The inbox is empty.
public class NimbleBridge_InboxService
{
	private static readonly NimbleBridge_InboxService instance = new NimbleBridge_InboxService();

	public static NimbleBridge_InboxService GetComponent()
	{
		return instance;
	}

	public void FetchInboxMessages(FetchInboxCallback callback, int maxResults)
	{
		callback(new NimbleBridge_MessagingInboxMessage[0], new NimbleBridge_InboxCursor(), NimbleBridge_Error.None);
	}

	public void DeleteMessages(string[] messageIds, InboxCallback callback)
	{
		callback(NimbleBridge_Error.None);
	}

	public void UpdateReadStatus(string[] messageIds, bool read, InboxCallback callback)
	{
		callback(NimbleBridge_Error.None);
	}
}

public class NimbleBridge_InboxCursor
{
}

public class NimbleBridge_FriendsUser
{
	private readonly IntPtr handle;

	internal NimbleBridge_FriendsUser(IntPtr handle)
	{
		this.handle = handle;
	}

	public bool IsInvalid
	{
		get { return handle == IntPtr.Zero; }
	}

	public string UserId
	{
		get { return IsInvalid ? null : Marshal.PtrToStringUTF8(handle); }
	}

	public string DisplayName
	{
		get { return UserId; }
	}
}

// Channels only come from the native messaging service, which is absent; their calls fail.
public class NimbleBridge_MessagingChannel
{
	public delegate void ChannelCallback(NimbleBridge_Error error);
	public delegate void FetchMembersCallback(NimbleBridge_MessagingChannel channel, string[] members, NimbleBridge_Error error);
	public delegate void MessageHistoryCallback(NimbleBridge_MessagingChannel channel, NimbleBridge_MessagingMessage[] messages, NimbleBridge_Error error);
	public delegate void SendMessageCallback(NimbleBridge_MessagingChannel channel, NimbleBridge_MessagingMessage message, NimbleBridge_Error error);

	private readonly IntPtr handle;

	internal NimbleBridge_MessagingChannel(IntPtr handle)
	{
		this.handle = handle;
	}

	public string ChannelId
	{
		get { return handle.ToString(); }
	}

	public string Name
	{
		get { return string.Empty; }
	}

	public void Subscribe(ChannelCallback callback)
	{
		callback(NimbleBridge_Error.NotAvailable("messaging"));
	}

	public void Subscribe(ChannelCallback callback, NimbleBridge_MessagingChannelListener listener)
	{
		Subscribe(callback);
	}

	public void Unsubscribe(ChannelCallback callback)
	{
		callback(NimbleBridge_Error.NotAvailable("messaging"));
	}

	public void Leave(ChannelCallback callback)
	{
		callback(NimbleBridge_Error.NotAvailable("messaging"));
	}

	public void FetchMembers(FetchMembersCallback callback)
	{
		callback(this, new string[0], NimbleBridge_Error.NotAvailable("messaging"));
	}

	public void FetchMessageHistory(int count, MessageHistoryCallback callback)
	{
		callback(this, new NimbleBridge_MessagingMessage[0], NimbleBridge_Error.NotAvailable("messaging"));
	}

	public void SendMessage(NimbleBridge_MessagingMessage message, SendMessageCallback callback)
	{
		callback(this, message, NimbleBridge_Error.NotAvailable("messaging"));
	}
}

// A message; those from the native side hold its handle, those made here hold their own values.
public class NimbleBridge_MessagingMessage : SafeHandle
{
	private readonly string messageId;
	private readonly string authorUserId;
	private readonly long timestamp;

	internal NimbleBridge_MessagingMessage(IntPtr handle) : base(IntPtr.Zero, true)
	{
		SetHandle(handle);
	}

	protected NimbleBridge_MessagingMessage(string authorUserId) : base(IntPtr.Zero, true)
	{
		messageId = Guid.NewGuid().ToString("N");
		this.authorUserId = authorUserId;
		timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	public override bool IsInvalid
	{
		get { return handle == IntPtr.Zero; }
	}

	protected override bool ReleaseHandle()
	{
		return true;
	}

	public string GetMessageId() { return messageId; }
	public string GetAuthorUserId() { return authorUserId; }
	public long GetTimestamp() { return timestamp; }

	public virtual NimbleBridge_MessageType GetMessageType()
	{
		return NimbleBridge_MessageType.NOTIFICATION_MESSAGE;
	}
}

public class NimbleBridge_ChatMessage : NimbleBridge_MessagingMessage
{
	private readonly string text;

	internal NimbleBridge_ChatMessage(IntPtr handle) : base(handle)
	{
	}

	public NimbleBridge_ChatMessage(string text) : base((string)null)
	{
		this.text = text;
	}

	public string GetText() { return text; }

	public override NimbleBridge_MessageType GetMessageType()
	{
		return NimbleBridge_MessageType.CHAT_MESSAGE;
	}
}

public class NimbleBridge_CustomMessage : NimbleBridge_MessagingMessage
{
	private readonly string customType;
	private readonly string payload;

	internal NimbleBridge_CustomMessage(IntPtr handle) : base(handle)
	{
	}

	public NimbleBridge_CustomMessage(string customType, string payload) : base((string)null)
	{
		this.customType = customType;
		this.payload = payload;
	}

	// A message addressed to one persona.
	public NimbleBridge_CustomMessage(string recipientPersonaId, string customType, string payload) : this(customType, payload)
	{
		this.recipientPersonaId = recipientPersonaId;
	}

	private readonly string recipientPersonaId;

	public string GetRecipientPersonaId() { return recipientPersonaId; }

	public string GetCustomType() { return customType; }
	public string GetPayload() { return payload; }

	public override NimbleBridge_MessageType GetMessageType()
	{
		return NimbleBridge_MessageType.CUSTOM_MESSAGE;
	}
}

public class NimbleBridge_GroupsGroup
{
}

public class NimbleBridge_GroupsDetailedGroup : NimbleBridge_GroupsGroup
{
}
