/*
 * Acts as the single hub between game code and the native social back end: it holds one wrapper
 * per back-end service, and it turns public calls into injected signal dispatches or direct
 * wrapper calls. SetupIdentity must run first, because it creates the wrappers, publishes the
 * static Instance and starts the identity flow. Back-end callbacks for Nexus status, Facebook
 * state, friend, inbox and presence notifications and disconnections come back through private
 * handlers, which re-raise them as signals. Only the first READY status marks the components
 * initialised, and that first READY may also start the social flow. Methods prefixed Cheat_ build
 * fake records or debug text for the cheat console, and their display paths do work only in debug
 * builds where the cheat manager exists.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IxlaRia;
using NimbleCommands;
using Carrot;
using FullSerializer;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("IxlaRia/Nimble Farm Internal Listener")]
public class IxlaRiaWrapper
{
	/// <summary>
	/// Public status holder; UpdateNexusStatus sets NimbleInitializeInvoked on it the first time
	/// Nexus reports READY.
	/// </summary>
	public IxlaRiaServiceStatus ServiceStatus = new IxlaRiaServiceStatus();

	/// <summary>
	/// The wrapper fields below stay null until Init runs, so any member that uses them before
	/// SetupIdentity would throw a NullReferenceException.
	/// </summary>
	private NimbleNexusWrapper nimbleNexus;

	private NimbleFriendsWrapper nimbleFriends;

	private NimblePresenceWrapper nimblePresence;

	private NimbleFacebookWrapper nimbleFacebook;

	private NimbleInboxWrapper nimbleInbox;

	private NimbleDrateDorWrapper nimbleDrateDor;

	private NimbleBridge_MessagingService nimbleMessagingServiceWrapper;

	private NimbleBridge_Network nimbleNetworkWrapper;

	private NimbleBridge_GoogleConnectorService nimbleGoogleServiceWrapper;

	/// <summary>
	/// Static, so it is shared across instances; Init replaces it with a fresh object each time it
	/// runs.
	/// </summary>
	public static FriendsCachedInformation FriendsCachedInformation;

	/// <summary>
	/// Handles returned by the inbox wrapper when listeners are added, kept so the same listeners
	/// can be removed later; null means nothing is registered.
	/// </summary>
	private NimbleBridge_InboxNotificationService.NotificationListener inboxNotificationListener;

	private NimbleBridge_InboxNotificationService.DisconnectedListener inboxDisconnectedListener;

	/// <summary>
	/// One-shot guard so the initialisation signal and the automatic social setup in
	/// UpdateNexusStatus happen only on the first READY status.
	/// </summary>
	private bool areNimbleComponentsInitialized;

	/// <summary>
	/// Handle from AddStatusUpdateListener in OnConnectSetup, needed by
	/// RemoveNexusStatusUpdateListener to detach the same listener.
	/// </summary>
	private NimbleBridge_NexusService.StatusUpdateListener NexusStatusUpdateListener;

	[Inject]
	public IIxlaRiaConfig IxlaRiaConfig { get; set; }

	[Inject]
	public StartIdentityFlowSignal StartIdentityFlowSignal { get; set; }

	[Inject]
	public UserPresenceMap UserPresenceMap { get; set; }

	[Inject]
	public IxlaRiaUser IxlaRiaUser { get; set; }

	[Inject]
	public ForceUpdateFriendsAndInvitations ForceUpdateFriendsAndInvitations { get; set; }

	[Inject]
	public IdentityConflictManager IdentityConflictManager { get; set; }

	[Inject]
	public NimbleMessagingService MessagingService { get; set; }

	[Inject]
	public ReconnectOnSocketConnectionLostSignal OnSocketConnectionLostSignal { get; set; }

	[Inject]
	public ImageDownloadAndCacheService ImageDownloadAndCacheService { get; set; }

	[Inject]
	public ChatLogDatabase ChatLogDatabase { private get; set; }

	[Inject]
	public InboxDatabase InboxDatabase { private get; set; }

	[Inject]
	public FriendsDatabase FriendsDatabase { private get; set; }

	[Inject]
	public InvitationsDatabase InvitationsDatabase { private get; set; }

	[Inject]
	public LoginToSecondaryAuthenticatorSuccessfulSignal LoginToSecondaryAuthenticatorSuccessfulSignal { private get; set; }

	[Inject]
	public LogoutFomSecondaryAuthenticatorSuccessfulSignal LogoutFomSecondaryAuthenticatorSuccessfulSignal { private get; set; }

	[Inject]
	public StartedLoginToSecondaryAuthenticatorSignal StartedLoginToSecondaryAuthenticatorSignal { private get; set; }

	[Inject]
	public LoginToSecondaryAuthenticatorFailedSignal LoginToSecondaryAuthenticatorFailedSignal { private get; set; }

	[Inject]
	public StartSocialFlowSignal StartSocialFlowSignal { private get; set; }

	[Inject]
	public StartDisabledSocialFlowSignal StartDisabledSocialFlowSignal { private get; set; }

	[Inject]
	public IFriendsNameValidator FriendsNameValidator { private get; set; }

	public NimbleNexusWrapper NimbleNexus
	{
		get
		{
			return nimbleNexus;
		}
	}

	public NimbleFriendsWrapper NimbleFriends
	{
		get
		{
			return nimbleFriends;
		}
	}

	public NimblePresenceWrapper NimblePresence
	{
		get
		{
			return nimblePresence;
		}
	}

	/// <summary>
	/// Unlike the other wrappers this one has a setter, so outside code can replace the instance
	/// Init built with OnFBStateChangedCallback wired in.
	/// </summary>
	public NimbleFacebookWrapper NimbleFacebook
	{
		get
		{
			return nimbleFacebook;
		}
		set
		{
			nimbleFacebook = value;
		}
	}

	public NimbleInboxWrapper NimbleInbox
	{
		get
		{
			return nimbleInbox;
		}
	}

	public NimbleDrateDorWrapper NimbleEAConnect
	{
		get
		{
			return nimbleDrateDor;
		}
	}

	public NimbleBridge_MessagingService NimbleMessagingServiceWrapper
	{
		get
		{
			return nimbleMessagingServiceWrapper;
		}
	}

	public NimbleBridge_Network NimbleNetworkWrapper
	{
		get
		{
			return nimbleNetworkWrapper;
		}
	}

	public NimbleBridge_GoogleConnectorService NimbleGoogleServiceWrapper
	{
		get
		{
			return nimbleGoogleServiceWrapper;
		}
	}

	/// <summary>
	/// Builds every service wrapper; the Facebook wrapper gets OnFBStateChangedCallback so native
	/// login state changes reach HandleFBStateChange.
	/// </summary>
	private void Init()
	{
		nimbleNexus = new NimbleNexusWrapper();
		nimbleFriends = new NimbleFriendsWrapper();
		nimblePresence = new NimblePresenceWrapper();
		nimbleFacebook = new NimbleFacebookWrapper(OnFBStateChangedCallback);
		nimbleInbox = new NimbleInboxWrapper();
		nimbleDrateDor = new NimbleDrateDorWrapper();
		nimbleMessagingServiceWrapper = NimbleBridge_MessagingService.GetComponent();
		nimbleNetworkWrapper = NimbleBridge_Network.GetComponent();
		nimbleGoogleServiceWrapper = NimbleBridge_GoogleConnectorService.GetComponent();
		FriendsCachedInformation = new FriendsCachedInformation();
	}

	/// <summary>
	/// Order matters: the wrappers must exist and Instance must be set before the identity flow
	/// starts, since handlers reached from that flow may read Instance or the wrappers.
	/// </summary>
	public void SetupIdentity()
	{
		Init();
		Instance = this;
		StartIdentityFlow();
	}

	public void StartIdentityFlow()
	{
		StartIdentityFlowSignal.Dispatch();
	}

	/// <summary>
	/// The name validator is initialised on every call, but the social flag and flow start only
	/// when Nexus is already ready; otherwise the call has no further effect.
	/// </summary>
	public void SetupSocial()
	{
		FriendsNameValidator.Initialize();
		if (NimbleNexus.IsReady)
		{
			IxlaRiaConfig.SocialSystemEnabled = true;
			StartSocialFlowSignal.Dispatch();
		}
	}

	/// <summary>
	/// Same readiness gate as SetupSocial, but it clears the social flag and starts the disabled
	/// flow instead.
	/// </summary>
	public void SetupDisabledSocial()
	{
		if (NimbleNexus.IsReady)
		{
			IxlaRiaConfig.SocialSystemEnabled = false;
			StartDisabledSocialFlowSignal.Dispatch();
		}
	}

	public FriendsDatabase GetFriendsDatabase()
	{
		return FriendsDatabase;
	}

	public FriendsDatabase GetInvitationsDatabase()
	{
		return InvitationsDatabase;
	}

	public ChatLogDatabase GetChatDatabase()
	{
		return ChatLogDatabase;
	}

	public InboxDatabase GetInboxDatabase()
	{
		return InboxDatabase;
	}

	[Inject]
	public OpenDrateDorLoginViewSignal OpenDrateDorLoginViewSignal { private get; set; }

	/// <summary>
	/// Announces the start of a DrateDor login to listeners before opening the login view, so the
	/// pending state is raised before any UI reacts.
	/// </summary>
	public void InitiateDrateDorLoginFlow()
	{
		StartedLoginToSecondaryAuthenticatorSignal.Dispatch(AuthenticatorKeys.DRATEDOR);
		OpenDrateDorLoginViewSignal.Dispatch();
	}

	public void RegisterDrateDor(string email, string dob, string languageCode, string countryCode, NimbleBridge_NexusDrateDorService.RequestCallback callback)
	{
		nimbleDrateDor.RegisterUser(email, dob, languageCode, countryCode, callback);
	}

	public void LoginToDrateDorWithPassword(string email, string password, NimbleBridge_NexusDrateDorService.RequestCallback callback)
	{
		nimbleDrateDor.LoginUserWithPassword(email, password, callback);
	}

	public void LoginToDrateDorWithCode(string email, string code, NimbleBridge_NexusDrateDorService.RequestCallback callback)
	{
		nimbleDrateDor.LoginUserWithCode(email, code, callback);
	}

	public void ResendUserRegistrationCode(string email, NimbleBridge_NexusDrateDorService.RequestCallback callback)
	{
		nimbleDrateDor.ResendUserRegistrationCode(email, callback);
	}

	/// <summary>
	/// Logs out through the wrapper and reports success right away, without a callback from the
	/// service.
	/// </summary>
	public void LogoutOfDrateDor()
	{
		nimbleDrateDor.Logout();
		LogoutFomSecondaryAuthenticatorSuccessfulSignal.Dispatch(AuthenticatorKeys.DRATEDOR);
	}

	/// <summary>
	/// In debug builds with the cheat manager present, the current state is also shown in the debug
	/// console; the state is read once for display and again for the return value.
	/// </summary>
	public NimbleBridge_NexusDrateDorService.State GetDrateDorLoginState()
	{
		if (Debug.isDebugBuild && CarrotCheatManager.Exists)
		{
			CarrotDebugResponse.Instance.SetText("DrateDor ", nimbleDrateDor.GetLoginState().ToString());
		}
		return nimbleDrateDor.GetLoginState();
	}

	public bool IsDrateDorLoggedIn()
	{
		return nimbleDrateDor.GetLoginState() == NimbleBridge_NexusDrateDorService.State.LOGGED_IN;
	}

	[Inject]
	public LoginToFacebookSignalSuccessful LoginToFacebookSignalSuccessful { private get; set; }

	[Inject]
	public LogoutFromFacebookSignalSuccessful LogoutFromFacebookSignalSuccessful { private get; set; }

	[Inject]
	public LoginToFacebookSignalFailed LoginToFacebookSignalFailed { private get; set; }

	[Inject]
	public StartFetchFacebookInfoSignal StartFetchFacebookInfoSignal { private get; set; }

	[Inject]
	public InvalidateFacebookInfoSignal InvalidateFacebookInfoSignal { private get; set; }

	[Inject]
	public NimbleFacebookLoginSignal NimbleFacebookLoginSignal { private get; set; }

	[Inject]
	public NimbleFacebookLogoutSignal NimbleFacebookLogoutSignal { private get; set; }

	[Inject]
	public NimbleFacebookRequestFriendsInfoSignal NimbleFacebookRequestFriendsInfoSignal { private get; set; }

	[Inject]
	public NimbleFacebookRequestUserInfoSignal NimbleFacebookRequestUserInfoSignal { private get; set; }

	/// <summary>
	/// Only failures come back through LoginToFacebookDone; success is reported separately when the
	/// native state change reaches HandleFBStateChange.
	/// </summary>
	public void LoginToFacebook()
	{
		StartedLoginToSecondaryAuthenticatorSignal.Dispatch(AuthenticatorKeys.FACEBOOK);
		NimbleFacebookLoginSignal.Dispatch(LoginToFacebookDone);
	}

	/// <summary>
	/// Any status other than the enum's zero value counts as a failure and raises both the Facebook
	/// failure signal and the generic failed signal for the Facebook key; a zero status dispatches
	/// nothing here.
	/// </summary>
	private void LoginToFacebookDone(NimbleCommands.NimbleCommandStatus status)
	{
		if (status != 0)
		{
			LoginToFacebookSignalFailed.Dispatch();
			LoginToSecondaryAuthenticatorFailedSignal.Dispatch(AuthenticatorKeys.FACEBOOK);
		}
	}

	public bool IsFacebookLoggedIn()
	{
		return NimbleFacebookWrapper.isLoggedIn;
	}

	/// <summary>
	/// Does nothing unless the static flag says logged in; the logout command gets an empty
	/// callback, and success is signalled at once without waiting for it.
	/// </summary>
	public void LogoutOfFacebook()
	{
		if (NimbleFacebookWrapper.isLoggedIn)
		{
			NimbleFacebookLogoutSignal.Dispatch(delegate
			{
			});
			LogoutFromFacebookSignalSuccessful.Dispatch();
		}
	}

	public void RequestFacebookFriendsInfo(NimbleCommands.NimbleCommandDelegate callback)
	{
		NimbleFacebookRequestFriendsInfoSignal.Dispatch(callback);
	}

	public void RequestFacebookUserInfo(NimbleCommands.NimbleCommandDelegate callback)
	{
		NimbleFacebookRequestUserInfoSignal.Dispatch(callback);
	}

	public void OnFBStateChangedCallback(NimbleBridge_Facebook2.State state)
	{
		HandleFBStateChange(state);
	}

	/// <summary>
	/// The shared static isLoggedIn flag is set here before any signal goes out, so listeners that
	/// read IsFacebookLoggedIn see the new value. Every state other than FACEBOOK_LOGGED_IN counts
	/// as logged out and invalidates the cached Facebook info.
	/// </summary>
	public void HandleFBStateChange(NimbleBridge_Facebook2.State state)
	{
		if (state == NimbleBridge_Facebook2.State.FACEBOOK_LOGGED_IN)
		{
			NimbleFacebookWrapper.isLoggedIn = true;
			StartFetchFacebookInfoSignal.Dispatch();
			LoginToFacebookSignalSuccessful.Dispatch();
			LoginToSecondaryAuthenticatorSuccessfulSignal.Dispatch(AuthenticatorKeys.FACEBOOK);
		}
		else
		{
			NimbleFacebookWrapper.isLoggedIn = false;
			LogoutFomSecondaryAuthenticatorSuccessfulSignal.Dispatch(AuthenticatorKeys.FACEBOOK);
			InvalidateFacebookInfoSignal.Dispatch();
		}
	}

	[Inject]
	public IFriendRecordFactory FriendRecordFactory { private get; set; }

	[Inject]
	public NimbleFriendAddSignal NimbleFriendAddSignal { private get; set; }

	[Inject]
	public NimbleFriendDeleteSignal NimbleFriendDeleteSignal { private get; set; }

	[Inject]
	public NimbleFriendFetchAndSubscribeToPresenceSignal NimbleFriendFetchAndSubscribeToPresenceSignal { private get; set; }

	[Inject]
	public NimbleFriendPresenceResubscribeSignal NimbleFriendPresenceResubscribeSignal { private get; set; }

	[Inject]
	public NimbleInvitationAcceptSignal NimbleInvitationAcceptSignal { private get; set; }

	[Inject]
	public NimbleInvitationDeclineSignal NimbleInvitationDeclineSignal { private get; set; }

	[Inject]
	public NimbleInvitationUpdateDatabaseSignal NimbleInvitationUpdateDatabaseSignal { private get; set; }

	[Inject]
	public OnFriendInviteReceivedSignal FriendInviteReceivedSignal { private get; set; }

	[Inject]
	public OnFriendAcceptedInviteSignal FriendInviteAcceptedSignal { private get; set; }

	[Inject]
	public FriendRemoveSignal FriendRemoveSignal { private get; set; }

	[Inject]
	public NimbleFriendNotificiationServiceConnectSignal NimbleFriendNotificiationServiceConnectSignal { private get; set; }

	[Inject]
	public NimbleFriendNotificationServiceReconnectSignal NimbleFriendNotificationServiceReconnectSignal { private get; set; }

	public void SendFriendRequest(string displayName, NimbleCommands.NimbleCommandDelegate callback)
	{
		NimbleFriendAddSignal.Dispatch(displayName, callback);
	}

	public void DeleteFriend(string userId, bool checkFriendship, NimbleCommands.NimbleCommandDelegate callback)
	{
		NimbleFriendDeleteSignal.Dispatch(userId, checkFriendship, callback);
	}

	public void AcceptFriendRequest(string personaId, NimbleCommands.NimbleCommandDelegate callback)
	{
		NimbleInvitationAcceptSignal.Dispatch(personaId, callback);
	}

	public void DeclineFriendRequest(string personaId, NimbleCommands.NimbleCommandDelegate callback)
	{
		NimbleInvitationDeclineSignal.Dispatch(personaId, callback);
	}

	public void FetchInboundInvitations(NimbleCommands.NimbleCommandDelegate callback)
	{
		NimbleInvitationUpdateDatabaseSignal.Dispatch(callback);
	}

	public void Cheat_FetchInvitations()
	{
		NimbleInvitationUpdateDatabaseSignal.Dispatch(delegate
		{
		});
	}

	/// <summary>
	/// Returns null when no friends database is injected. Otherwise the new records are numbered on
	/// from the current count, so with 3 friends and count 2 the names end in 3 and 4. Each record
	/// gets the COPPA and anonymous flags, is added, and then the debug display is refreshed.
	/// </summary>
	public List<FriendRecord> CreateFakeFriends(int count, bool coppaCompliant, bool anonymous, string displayNamePostfix = "", string presence = "")
	{
		if (FriendsDatabase != null)
		{
			List<FriendRecord> list = CreateFakeFriends_Internal(count, FriendsDatabase.Count, displayNamePostfix, presence);
			foreach (FriendRecord item in list)
			{
				item.IsCoppaCompliant = coppaCompliant;
				item.IsAnonymousFriend = anonymous;
				FriendsDatabase.Add(item);
				Debug.Log("Added friend " + FriendsDatabase.Count + " " + item.DisplayName);
			}
			Cheat_UpdateFriendsDisplay();
			return list;
		}
		return null;
	}

	/// <summary>
	/// When presence is empty, each record i takes the i-th entry from the random list fetched up
	/// front. When presence is given, every record gets the map's match for that one status ID. The
	/// display name is the generated name plus displayNamePostfix, and the ID passed first is the
	/// bare name.
	/// </summary>
	private List<FriendRecord> CreateFakeFriends_Internal(int count, int startIndex, string displayNamePostfix, string presence = "")
	{
		List<FriendRecord> list = new List<FriendRecord>();
		// Fetched even when a fixed presence is given, so the random list is always requested with
		// count entries.
		List<UserPresence> randomValues = UserPresenceMap.GetRandomValues(count);
		for (int i = 0; i < count; i++)
		{
			int num = startIndex + i;
			string text = IxlaRiaConfig.Get(GeneralConfigKey.FakeFriendNamePrefix) + num;
			FriendRecord newFriendRecord = FriendRecordFactory.GetNewFriendRecord(text, text + displayNamePostfix);
			if (presence != string.Empty)
			{
				UserPresence presenceStatus = UserPresenceMap.Find(presence);
				newFriendRecord.PresenceStatus = presenceStatus;
			}
			else
			{
				newFriendRecord.PresenceStatus = randomValues[i];
			}
			list.Add(newFriendRecord);
		}
		return list;
	}

	public void Cheat_ClearFriends()
	{
		GetFriendsDatabase().Clear();
		Cheat_UpdateFriendsDisplay();
	}

	/// <summary>
	/// The notification handler is set before the connect is dispatched, so notifications that
	/// arrive right after connecting are routed to HandleFriendNotificationsCallback.
	/// </summary>
	public void ConnectToFriendsNotificationService(NimbleCommands.NimbleCommandDelegate callback)
	{
		SetFriendsNotificationCallback(HandleFriendNotificationsCallback);
		NimbleFriendNotificiationServiceConnectSignal.Dispatch(callback);
	}

	public void ReconnectToFriendNotificationsService(NimbleCommands.NimbleCommandDelegate callback)
	{
		NimbleFriendNotificationServiceReconnectSignal.Dispatch(callback);
	}

	public void FetchFriendsAndSubscribeToPresence(NimbleCommands.NimbleCommandDelegate callback)
	{
		NimbleFriendFetchAndSubscribeToPresenceSignal.Dispatch(callback);
	}

	public void ResubscribeToFriendsPresence(NimbleCommands.NimbleCommandDelegate callback)
	{
		NimbleFriendPresenceResubscribeSignal.Dispatch(callback);
	}

	private void SetFriendsNotificationCallback(Action<NimbleBridge_FriendsNotificationService.FriendsNotification> notification)
	{
		nimbleFriends.SetFriendsNotificationCallback(notification);
	}

	/// <summary>
	/// The disconnect handler is registered only after a successful connect; a failed connect
	/// leaves it unset.
	/// </summary>
	public void NotificationServiceOnConnectCallback(bool isConnected)
	{
		if (isConnected)
		{
			SetOnDisconnectCallback();
		}
	}

	private void SetOnDisconnectCallback()
	{
		nimbleFriends.SetOnDisconnectedCallback(FriendNotficationsDisconnectedCallback);
	}

	public void DisconnectFromFriendsNotificationService()
	{
		nimbleFriends.DisconnectFromFriendsNotificationService();
	}

	/// <summary>
	/// Invite and accept notifications build new records from the sender's persona ID and display
	/// name, while removal needs an existing record and is dropped if the friend is not in the
	/// database. Rejections and unknown types are ignored.
	/// </summary>
	public void HandleFriendNotificationsCallback(NimbleBridge_FriendsNotificationService.FriendsNotification notification)
	{
		switch (notification.type)
		{
		case NimbleBridge_FriendsNotificationService.NotificationType.FRIEND_INVITE:
			FriendInviteReceivedSignal.Dispatch(FriendRecordFactory.GetNewFriendRecord(notification.fromPersonaId, notification.fromDisplayName));
			break;
		case NimbleBridge_FriendsNotificationService.NotificationType.ACCEPT_FRIEND_INVITE:
			FriendInviteAcceptedSignal.Dispatch(FriendRecordFactory.GetNewFriendRecord(notification.fromPersonaId, notification.fromDisplayName));
			break;
		case NimbleBridge_FriendsNotificationService.NotificationType.REJECT_FRIEND_INVITE:
			break;
		case NimbleBridge_FriendsNotificationService.NotificationType.REMOVE_FRIEND:
		{
			FriendRecord friendRecordByPersonaId = GetFriendRecordByPersonaId(notification.fromPersonaId);
			if (friendRecordByPersonaId != null)
			{
				FriendRemoveSignal.Dispatch(friendRecordByPersonaId);
			}
			break;
		}
		}
	}

	private FriendRecord GetFriendRecordByPersonaId(string personaId)
	{
		return (FriendsDatabase != null) ? FriendsDatabase.GetRecordForPersonaId(personaId) : null;
	}

	/// <summary>
	/// Only CONNECTION_ERROR marks messaging as disconnected and starts the reconnect signal;
	/// suspensions, explicit disconnects, user ID changes and any other reason are ignored.
	/// </summary>
	private void FriendNotficationsDisconnectedCallback(NimbleBridge_MessagingService.DisconnectionReason disconnectionReason)
	{
		switch (disconnectionReason)
		{
		default:
		case NimbleBridge_MessagingService.DisconnectionReason.APP_SUSPENDED:
		case NimbleBridge_MessagingService.DisconnectionReason.EXPLICIT_DISCONNECT:
		case NimbleBridge_MessagingService.DisconnectionReason.USER_ID_CHANGE:
			break;
		case NimbleBridge_MessagingService.DisconnectionReason.CONNECTION_ERROR:
			MessagingService.IsMessagingServiceConnected = false;
			OnSocketConnectionLostSignal.Dispatch();
			break;
		}
	}

	public void Cheat_FetchFriendsListSortedByPresence(int startIndex, int count)
	{
		NimbleFriendFetchAndSubscribeToPresenceSignal.Dispatch(delegate
		{
		});
	}

	/// <summary>
	/// Bypasses the connect signal and its command callback, connecting the wrapper directly with a
	/// caller-supplied handler in place of HandleFriendNotificationsCallback.
	/// </summary>
	public void Cheat_ConnectToFriendsNotificationService(Action<NimbleBridge_FriendsNotificationService.FriendsNotification> callback)
	{
		SetFriendsNotificationCallback(callback);
		nimbleFriends.ConnectToFriendsNotificationService();
	}

	/// <summary>
	/// Everything, including the ForceUpdateFriendsAndInvitations dispatch, happens only in debug
	/// builds with the cheat manager present, so callers such as CreateFakeFriends refresh nothing
	/// elsewhere.
	/// </summary>
	public void Cheat_UpdateFriendsDisplay()
	{
		if (Debug.isDebugBuild && CarrotCheatManager.Exists)
		{
			List<FriendRecord> friendRecords = FriendsDatabase.FriendRecords;
			// Clears the cheat entries under this key before new text is written to the Friends
			// debug panel.
			CarrotCheatManager.Instance.RemoveAll("FriendsWrapper");
			string text = "==> Friends Start (" + friendRecords.Count + ") total friends):\n";
			for (int i = 0; i < friendRecords.Count; i++)
			{
				string text2 = new StringBuilder("FriendUser:\n").AppendFormat(" DisplayName: {0}\n", friendRecords[i].DisplayName).AppendFormat(" PersonaID: {0}\n", friendRecords[i].PersonaId)
					.AppendFormat(" Presence: {0}\n", friendRecords[i].PresenceStatus)
					.AppendFormat(" CoppaOK: {0}  Anonymous: {1}", friendRecords[i].IsCoppaCompliant, friendRecords[i].IsAnonymousFriend)
					.ToString();
				text = text + "#" + i + ": " + text2 + "\n";
			}
			text += "==> Friends End";
			CarrotDebugResponse.Instance.SetText("Friends", text);
			ForceUpdateFriendsAndInvitations.Dispatch();
		}
	}

	/// <summary>
	/// Same debug-only gate as the friends display, but it reads the invitations database, omits
	/// the COPPA and anonymous fields and dispatches no refresh signal.
	/// </summary>
	public void Cheat_UpdateInvitationsDisplay()
	{
		if (Debug.isDebugBuild && CarrotCheatManager.Exists)
		{
			List<FriendRecord> friendRecords = InvitationsDatabase.FriendRecords;
			CarrotCheatManager.Instance.RemoveAll("InvitesWrapper");
			string text = "==> Invitations Start (" + friendRecords.Count + " invites):\n";
			for (int i = 0; i < friendRecords.Count; i++)
			{
				string text2 = new StringBuilder("FriendUser:\n").AppendFormat(" DisplayName: {0}\n", friendRecords[i].DisplayName).AppendFormat(" PersonaID: {0}\n", friendRecords[i].PersonaId)
					.AppendFormat(" Presence: {0}", friendRecords[i].PresenceStatus)
					.ToString();
				text = text + "#" + i + ": " + text2 + "\n";
			}
			text += "==> Invitations End";
			CarrotDebugResponse.Instance.SetText("Invitations", text);
		}
	}

	[Inject]
	public NimbleInboxFetchMessagesSignal InboxFetchMessagesSignal { private get; set; }

	[Inject]
	public NimbleInboxDeleteMessageSignal NimbleInboxDeleteMessageSignal { private get; set; }

	[Inject]
	public NimbleInboxClearMessagesSignal NimbleInboxClearMessagesSignal { private get; set; }

	public void FetchInboxMessages(NimbleCommands.NimbleCommandDelegate callback)
	{
		InboxFetchMessagesSignal.Dispatch(callback);
	}

	public void DeleteInboxMessage(InboxRecord inboxRecord, NimbleCommands.NimbleCommandDelegate callback)
	{
		NimbleInboxDeleteMessageSignal.Dispatch(inboxRecord, callback);
	}

	public void ClearInboxMessages(NimbleCommands.NimbleCommandDelegate callback)
	{
		NimbleInboxClearMessagesSignal.Dispatch(callback);
	}

	/// <summary>
	/// Removing old listeners first keeps a reconnect from leaving two sets registered, which would
	/// run each notification twice.
	/// </summary>
	public void OnInboxNotificationServiceConnected()
	{
		RemoveInboxNoficationListeners();
		inboxNotificationListener = NimbleInbox.AddNotificationListener(HandleInboxNotificationsCallback);
		inboxDisconnectedListener = NimbleInbox.AddDisconnectedListener(HandleInboxDisconnectedCallback);
	}

	/// <summary>
	/// A new-message notification carries no message data used here; it only triggers a full inbox
	/// fetch, with an empty callback.
	/// </summary>
	private void HandleInboxNotificationsCallback(NimbleBridge_InboxNotificationService.InboxNotification notification)
	{
		if (notification.type == NimbleBridge_InboxNotificationService.NotificationType.NEW_INBOX_MESSAGE)
		{
			InboxFetchMessagesSignal.Dispatch(delegate
			{
			});
		}
	}

	/// <summary>
	/// Listeners are dropped on every disconnect so the next connect registers fresh ones. Unlike
	/// the friends handler, any reason other than suspension, explicit disconnect or user ID change
	/// counts as lost and triggers reconnection.
	/// </summary>
	private void HandleInboxDisconnectedCallback(NimbleBridge_MessagingService.DisconnectionReason disconnectionReason)
	{
		RemoveInboxNoficationListeners();
		switch (disconnectionReason)
		{
		default:
			MessagingService.IsMessagingServiceConnected = false;
			OnSocketConnectionLostSignal.Dispatch();
			break;
		case NimbleBridge_MessagingService.DisconnectionReason.APP_SUSPENDED:
		case NimbleBridge_MessagingService.DisconnectionReason.EXPLICIT_DISCONNECT:
		case NimbleBridge_MessagingService.DisconnectionReason.USER_ID_CHANGE:
			break;
		}
	}

	/// <summary>
	/// Each handle is nulled after removal, so calling this twice or before any connect does
	/// nothing.
	/// </summary>
	private void RemoveInboxNoficationListeners()
	{
		if (inboxNotificationListener != null)
		{
			NimbleInbox.RemoveNotificationListener(inboxNotificationListener);
			inboxNotificationListener = null;
		}
		if (inboxDisconnectedListener != null)
		{
			NimbleInbox.RemoveDisconnectedListener(inboxDisconnectedListener);
			inboxDisconnectedListener = null;
		}
	}

	/// <summary>
	/// IDs and titles continue from the current inbox count: with 2 messages and countToAdd 3, the
	/// IDs end in 2, 3 and 4. Each body is the JSON template filled with the given format, action
	/// and image fields. The display refresh runs even when no database is injected.
	/// </summary>
	public void Cheat_CreateFakeInboxMessages(int countToAdd, string format, string actionType = "", string actionLabel = "", string actionData = "", string actionDescription = "", string imageID = "", string imageUrl = "")
	{
		InboxDatabase inboxDatabase = GetInboxDatabase();
		if (inboxDatabase != null)
		{
			int num = inboxDatabase.Count;
			for (int i = 0; i < countToAdd; i++)
			{
				string content = string.Format(inboxMessageJsonTemplate, format, "Fake Inbox Message " + num, "This is a cheat created message of type " + format + ".", actionType, actionLabel, actionData, actionDescription, imageID, imageUrl);
				InboxRecord item = new InboxRecord("fakeInboxMessage" + num, content, true);
				inboxDatabase.Add(item);
				num++;
			}
		}
		Cheat_UpdateInboxJsonDisplay();
	}

	public void Cheat_CreateMalformedInboxMessages(int countToAdd)
	{
		InboxDatabase inboxDatabase = GetInboxDatabase();
		if (inboxDatabase != null)
		{
			int num = inboxDatabase.Count;
			for (int i = 0; i < countToAdd; i++)
			{
				// Uses the same ID numbering as the fake messages but a fixed body that does not
				// follow the JSON template.
				InboxRecord item = new InboxRecord("fakeInboxMessage" + num, "XOX", true);
				inboxDatabase.Add(item);
				num++;
			}
		}
		Cheat_UpdateInboxJsonDisplay();
	}

	/// <summary>
	/// Lists each record's serialized content with a running index from 0. Unlike the friends
	/// display, this has no debug-build check, so it writes to the debug response whenever a
	/// database exists.
	/// </summary>
	public void Cheat_UpdateInboxJsonDisplay()
	{
		InboxDatabase inboxDatabase = GetInboxDatabase();
		if (inboxDatabase != null)
		{
			int num = 0;
			string text = "=> List inbox messages start\n";
			foreach (InboxRecord inboxRecord in inboxDatabase.InboxRecords)
			{
				text += new StringBuilder().AppendFormat("[{0}] Inbox Message:\n", num++).AppendFormat("{0}\n", inboxRecord.GetSerializedContent()).ToString();
			}
			CarrotDebugResponse.Instance.SetText("Inbox", text);
		}
	}

	/// <summary>
	/// Deletes through the normal signal path with a null callback, and only when at least one
	/// record exists.
	/// </summary>
	public void Cheat_RemoveFirstInboxMessage()
	{
		InboxDatabase inboxDatabase = GetInboxDatabase();
		if (inboxDatabase != null && inboxDatabase.InboxRecords.Count > 0)
		{
			DeleteInboxMessage(inboxDatabase.InboxRecords[0], null);
		}
	}

	[Inject]
	public NimbleNexusReadySignal NimbleNexusReadySignal { private get; set; }

	[Inject]
	public OnNimbleInitializeInvokedSignal OnNimbleInitializeInvokedSignal { private get; set; }

	[Inject]
	public NimbleConnectAnonymousSignal NimbleConnectAnonymousSignal { private get; set; }

	[Inject]
	public NimblePersonaSetDisplayNameSignal NimblePersonaSetDisplayNameSignal { private get; set; }

	[Inject]
	public SocialIdentityConflictStatusChangedSignal SocialIdentityConflictStatusChangedSignal { private get; set; }

	[Inject]
	public UpdateNexusStatusSignal NexusStatusChangedSignal { private get; set; }

	/// <summary>
	/// True only when the conflict manager returns two or more IDs; one ID gives false.
	/// </summary>
	public bool HasConflictedIds
	{
		get
		{
			return IdentityConflictManager.GetConflictingIds().Length > 1;
		}
	}

	public void InitializeNimbleIdentity(NimbleCommands.NimbleCommandDelegate callback)
	{
		NimbleConnectAnonymousSignal.Dispatch(callback);
	}

	public bool IsPersonaAvailable()
	{
		return nimbleNexus.IsReady;
	}

	public string GetPersonaId()
	{
		return nimbleNexus.GetPersona().personaId;
	}

	/// <summary>
	/// A ready persona whose display name has 16 or more characters counts as not set by the user;
	/// for example a 10-character name returns true and a 16-character name returns false. False is
	/// also returned while Nexus is not ready.
	/// </summary>
	public bool HasPersonaNameBeenSetByUser()
	{
		if (NimbleNexus.IsReady)
		{
			string displayName = nimbleNexus.GetDisplayName();
			if (displayName.Length >= 16)
			{
				return false;
			}
			return true;
		}
		return false;
	}

	public void RequestPersona()
	{
		nimbleNexus.RequestPersona(PersonaCallback);
	}

	/// <summary>
	/// Runs the shared PersonaCallback first, then reports success or failure of the response to
	/// the caller as a bool.
	/// </summary>
	public void RequestPersona(Action<bool> callbackAction)
	{
		nimbleNexus.RequestPersona(delegate(NimbleBridge_NexusPersona persona, NimbleBridge_Error response)
		{
			PersonaCallback(persona, response);
			callbackAction(NimbleErrorUtilities.IsSuccess(response));
		});
	}

	public void RequestPersonaForPersonaIds(HashSet<string> personaIds, NimbleBridge_NexusService.PersonasCallback callback)
	{
		nimbleNexus.RequestPersonaForPersonaIds(personaIds, callback);
	}

	public void Cheat_DisplayCachedPersona()
	{
		CarrotDebugResponse.Instance.SetText("Persona", IxlaRiaUtilities.PersonaToString(nimbleNexus.GetPersona()));
	}

	/// <summary>
	/// Collects the persona, synergy ID, access token, logged-in authenticators and any conflicting
	/// IDs into one text block; an empty synergy ID is shown as Unknown.
	/// </summary>
	public void Cheat_DisplayIdentityInfo()
	{
		string text = string.Format("{0}\n", IxlaRiaUtilities.PersonaToString(nimbleNexus.GetPersona()));
		string synergyId = NimbleBridge_SynergyIdManager.GetComponent().GetSynergyId();
		text += string.Format("SynergyID ({0})\n\n", string.IsNullOrEmpty(synergyId) ? "Unknown" : synergyId);
		text += string.Format("AccessToken (Called AuthToken in Heroes)\n{0}\n\n", NimbleNexus.GetAccessToken());
		// Reads through the static Instance, which throws if SetupIdentity has not run.
		HashSet<string> loggedInAuthenticators = Instance.NimbleNexus.GetLoggedInAuthenticators();
		text += string.Format("Logged In Authenticators ({0})\n", loggedInAuthenticators.Count);
		foreach (string item in loggedInAuthenticators)
		{
			text = text + item + "\n";
		}
		bool flag = IdentityConflictManager.HasConflict();
		text += string.Format("\nConflicts ({0})\n", flag);
		if (flag)
		{
			string[] conflictingIds = IdentityConflictManager.GetConflictingIds();
			foreach (string arg in conflictingIds)
			{
				text += string.Format(" ID {0}\n", arg);
			}
		}
		CarrotDebugResponse.Instance.SetText("Identity", text);
	}

	public void Cheat_ResetPersonaName()
	{
		// Takes the first 11 digits of the current tick count, giving "cheat" plus 11 digits; the
		// result of the rename is discarded.
		string text = DateTime.Now.Ticks.ToString();
		text = "cheat" + text.Substring(0, 11);
		SetPersonaDisplayName(text, delegate(NimbleCommands.NimbleCommandStatus status)
		{
		});
	}

	public void SetPersonaDisplayName(string personaName, NimbleCommands.NimbleCommandDelegate callback)
	{
		NimblePersonaSetDisplayNameSignal.Dispatch(personaName, callback);
	}

	/// <summary>
	/// Uses the handle stored by OnConnectSetup, then clears it.
	/// </summary>
	public void RemoveNexusStatusUpdateListener()
	{
		nimbleNexus.RemoveStatusUpdateListener(NexusStatusUpdateListener);
		NexusStatusUpdateListener = null;
	}

	/// <summary>
	/// Calling this twice overwrites the stored handle, so the earlier listener could no longer be
	/// removed through RemoveNexusStatusUpdateListener.
	/// </summary>
	public void OnConnectSetup()
	{
		NexusStatusUpdateListener = nimbleNexus.AddStatusUpdateListener(NimbleNexusStatusUpdateListener);
	}

	/// <summary>
	/// Both authenticator checks look up the configured authenticator ID in Nexus's set of
	/// logged-in authenticators.
	/// </summary>
	public bool IsAuthenticatedByGameCenter()
	{
		return HasLoggedInToSecondaryAuthenticator(IxlaRiaConfig.Get(GeneralConfigKey.NimbleAuthenticatorGameCenter));
	}

	public bool IsAuthenticatedByGooglePlay()
	{
		return HasLoggedInToSecondaryAuthenticator(IxlaRiaConfig.Get(GeneralConfigKey.NimbleAuthenticatorGooglePlayGames));
	}

	/// <summary>
	/// The state is stored for every status, but only READY raises the conflict and ready signals,
	/// and they are raised on every READY. The one-time block sets the guard before dispatching, so
	/// a READY reached again from a listener will not repeat the initialisation.
	/// </summary>
	public void UpdateNexusStatus(NimbleBridge_NexusService.StatusInfo statusInfo)
	{
		NimbleNexus.State = statusInfo.status;
		if (statusInfo.status == NimbleBridge_NexusService.StatusInfo.Status.READY)
		{
			SocialIdentityConflictStatusChangedSignal.Dispatch(statusInfo.hasPersonaConflict);
			NimbleNexusReadySignal.Dispatch();
			if (!areNimbleComponentsInitialized)
			{
				areNimbleComponentsInitialized = true;
				OnNimbleInitializeInvokedSignal.Dispatch();
				ServiceStatus.NimbleInitializeInvoked = true;
				// Automatic social setup is config-driven; SetupSocial's own readiness check
				// passes here because the status was just READY.
				if (IxlaRiaConfig.GetBool(GeneralConfigKey.InitiateSocialComponentsAutomaticallyEnabled))
				{
					SetupSocial();
				}
			}
		}
	}

	private bool HasLoggedInToSecondaryAuthenticator(string authenticatorID)
	{
		HashSet<string> loggedInAuthenticators = NimbleNexus.GetLoggedInAuthenticators();
		return loggedInAuthenticators.Contains(authenticatorID);
	}

	/// <summary>
	/// Native status updates are not applied directly; they are re-raised as a signal so listeners
	/// elsewhere decide what to do with them.
	/// </summary>
	private void NimbleNexusStatusUpdateListener(NimbleBridge_NexusService.StatusInfo statusInfo)
	{
		NexusStatusChangedSignal.Dispatch(statusInfo);
	}

	private void PersonaCallback(NimbleBridge_NexusPersona persona, NimbleBridge_Error response)
	{
		if (NimbleErrorUtilities.IsSuccess(response))
		{
		}
	}

	public Sprite GetImageForPersonaID(string personaID)
	{
		return ImageDownloadAndCacheService.GetImageForPersona(personaID);
	}

	/// <summary>
	/// Shows the local user fields and whether the user's presence status ID is known to
	/// UserPresenceMap, in debug builds with the cheat manager present only.
	/// </summary>
	public void Cheat_UpdateUserDisplay()
	{
		if (Debug.isDebugBuild && CarrotCheatManager.Exists)
		{
			string text = new StringBuilder("Local User Data:\n").AppendFormat(" DisplayName: {0}\n", IxlaRiaUser.DisplayName).AppendFormat(" CoppaCompliant: {0}\n", IxlaRiaUser.IsCoppaCompliant)
				.AppendFormat(" PersonaID: {0}\n", IxlaRiaUser.PersonaID)
				.AppendFormat(" PersonaIDtoFBMap: {0}\n", IxlaRiaUser.PersonaIDToFBNameMap)
				.AppendFormat(" FBId: {0}\n", IxlaRiaUser.PlayerFBId)
				.AppendFormat(" FBName: {0}\n", IxlaRiaUser.PlayerFBName)
				.AppendFormat(" FBPicUrl: {0}\n", IxlaRiaUser.PlayerFBPicUrl)
				.AppendFormat(" Presence: {0}\n", IxlaRiaUser.PlayerPresence)
				.ToString();
			UserPresence userPresence = UserPresenceMap.Find(IxlaRiaUser.PlayerPresence.StatusID);
			string arg;
			if (userPresence == null)
			{
				arg = "Presence: Not Found In UserPresenceMap\n";
			}
			else
			{
				arg = string.Format("Presence Found In UserPresenceMap:\n{0}", userPresence);
			}
			CarrotDebugResponse.Instance.SetText("User", text + "\n\n" + arg);
		}
	}

	[Inject]
	public NimblePresenceServiceConnectSignal NimblePresenceServiceConnectSignal { private get; set; }

	[Inject]
	public NimblePresenceServiceReconnectSignal NimblePresenceServiceReconnectSignal { private get; set; }

	[Inject]
	public NimblePresenceServiceBroadcastSignal NimblePresenceServiceBroadcastSignal { private get; set; }

	[Inject]
	public OnFriendPresenceReceivedSignal FriendPresenceReceivedSignal { private get; set; }

	[Inject]
	public PresenceBroadcastSignal PresenceBroadcastSignal { private get; set; }

	public void ConnectToPresenceService(NimbleCommands.NimbleCommandDelegate callback)
	{
		NimblePresenceServiceConnectSignal.Dispatch(callback);
	}

	public void ReconnectToPresenceService(NimbleCommands.NimbleCommandDelegate callback)
	{
		NimblePresenceServiceReconnectSignal.Dispatch(callback);
	}

	public void DisconnectFromPresenceService()
	{
		nimblePresence.DisconnectFromPresenceService();
	}

	/// <summary>
	/// Each broadcast is logged with the local time before the signal goes out.
	/// </summary>
	public void BroadcastPlayerPresence(string presenceStatus, NimbleCommands.NimbleCommandDelegate callback)
	{
		IxlaRia.PresenceLog.Log(DateTime.Now.ToLongTimeString() + ": " + presenceStatus);
		NimblePresenceServiceBroadcastSignal.Dispatch(presenceStatus, callback);
	}

	/// <summary>
	/// Routes native presence updates, errors and disconnects to the private handlers below.
	/// </summary>
	public void SetPresenceStatusCallbacks()
	{
		nimblePresence.SetPresenceStatusCallback(PresenceCallback, PresenceErrorCallback, PresenceDisconnectedCallback);
	}

	/// <summary>
	/// Every friend presence update, real or faked by the Cheat_FakePresence methods, reaches
	/// listeners through this one signal.
	/// </summary>
	private void PresenceCallback(NimbleBridge_PresenceService.PresenceStatusUpdate presenceStatusUpdate)
	{
		FriendPresenceReceivedSignal.Dispatch(new NimblePresenceMessage(presenceStatusUpdate));
	}

	private void PresenceErrorCallback(NimbleBridge_Error response, string data)
	{
		if (NimbleErrorUtilities.IsSuccess(response))
		{
		}
	}

	/// <summary>
	/// Here suspension as well as connection errors mark messaging as disconnected and trigger
	/// reconnection; explicit disconnects, user ID changes and other reasons are ignored.
	/// </summary>
	private void PresenceDisconnectedCallback(NimbleBridge_MessagingService.DisconnectionReason reason)
	{
		switch (reason)
		{
		case NimbleBridge_MessagingService.DisconnectionReason.APP_SUSPENDED:
		case NimbleBridge_MessagingService.DisconnectionReason.CONNECTION_ERROR:
			MessagingService.IsMessagingServiceConnected = false;
			OnSocketConnectionLostSignal.Dispatch();
			break;
		}
	}

	public void PresenceAddCustomDefinition(UserPresence presence)
	{
		UserPresenceMap.Add(presence);
	}

	public void Cheat_ConnectToNimblePresenceService()
	{
		Cheat_SubscribeAndConnectToPresenceService(PresenceCallback, PresenceErrorCallback, PresenceDisconnectedCallback);
	}

	/// <summary>
	/// The callbacks are set from the connect completion whatever the connected flag says, so they
	/// are registered even after a failed connect.
	/// </summary>
	private void Cheat_SubscribeAndConnectToPresenceService(Action<NimbleBridge_PresenceService.PresenceStatusUpdate> presenceStatusCallback, Action<NimbleBridge_Error, string> presenceErrorCallback, Action<NimbleBridge_MessagingService.DisconnectionReason> presenceDisconnectedCallback)
	{
		nimblePresence.ConnectToPresenceService(delegate(bool value)
		{
			nimblePresence.SetPresenceStatusCallback(presenceStatusCallback, presenceErrorCallback, presenceDisconnectedCallback);
		});
	}

	public void Cheat_ReconnectToNimblePresenceService()
	{
		nimblePresence.ReconnectToPresenceService(null);
	}

	/// <summary>
	/// Builds a presence message with Online state and COPPA true, then feeds it straight into
	/// PresenceCallback, the same path a real update takes.
	/// </summary>
	public void Cheat_FakePresenceOnline(string personaId)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add(UserPresenceMessageID.STATE, UserPresenceStandardStatusID.Online);
		dictionary.Add(UserPresenceMessageID.ISCOPPACOMPLIANT, true);
		UserPresenceMessage userPresenceMessage = new UserPresenceMessage(dictionary);
		NimbleBridge_PresenceService.PresenceStatusUpdate obj = new NimbleBridge_PresenceService.PresenceStatusUpdate
		{
			personaId = personaId,
			status = userPresenceMessage.Serialize()
		};
		PresenceCallback(obj);
	}

	public void Cheat_FakePresenceOffline(string personaId)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add(UserPresenceMessageID.STATE, UserPresenceStandardStatusID.Offline);
		dictionary.Add(UserPresenceMessageID.ISCOPPACOMPLIANT, true);
		UserPresenceMessage userPresenceMessage = new UserPresenceMessage(dictionary);
		NimbleBridge_PresenceService.PresenceStatusUpdate obj = new NimbleBridge_PresenceService.PresenceStatusUpdate
		{
			personaId = personaId,
			status = userPresenceMessage.Serialize()
		};
		PresenceCallback(obj);
	}

	public void Cheat_FakePresenceBusy(string personaId)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add(UserPresenceMessageID.STATE, UserPresenceStandardStatusID.Busy);
		dictionary.Add(UserPresenceMessageID.ISCOPPACOMPLIANT, true);
		UserPresenceMessage userPresenceMessage = new UserPresenceMessage(dictionary);
		NimbleBridge_PresenceService.PresenceStatusUpdate obj = new NimbleBridge_PresenceService.PresenceStatusUpdate
		{
			personaId = personaId,
			status = userPresenceMessage.Serialize()
		};
		PresenceCallback(obj);
	}

	/// <summary>
	/// Like the other fakes, but with a caller-chosen state and the COPPA flag false.
	/// </summary>
	public void Cheat_FakeUnderAgePresence(string personaId, string presenceState)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add(UserPresenceMessageID.STATE, presenceState);
		dictionary.Add(UserPresenceMessageID.ISCOPPACOMPLIANT, false);
		UserPresenceMessage userPresenceMessage = new UserPresenceMessage(dictionary);
		NimbleBridge_PresenceService.PresenceStatusUpdate obj = new NimbleBridge_PresenceService.PresenceStatusUpdate
		{
			personaId = personaId,
			status = userPresenceMessage.Serialize()
		};
		PresenceCallback(obj);
	}

	public void Cheat_BroadcastStatus(string statusString)
	{
		PresenceBroadcastSignal.Dispatch(statusString);
	}

	/// <summary>
	/// Throws when read before SetupIdentity has set it; the setter allows replacing it with any
	/// instance, including null.
	/// </summary>
	public static IxlaRiaWrapper Instance
	{
		get
		{
			if (instance == null)
			{
				throw new Exception();
			}
			return instance;
		}
		set
		{
			instance = value;
		}
	}

	private static IxlaRiaWrapper instance;

	/// <summary>
	/// Format template for fake inbox messages: doubled braces are literal braces for
	/// string.Format, and placeholders 0 to 8 take the format, title, description, action type,
	/// label, data, action description, image key and image URL.
	/// </summary>
	private string inboxMessageJsonTemplate = "{{\n\t\"TemplateId\": \"\",\n\t\"Is_Hidden\": false,\n\t\"Format\": \"{0}\",\n\t\"Text\": {{\n\t\"Fields\": [\n\t\t{{\n\t\t\t\"Key\": \"title\",\n\t\t\t\"Value\": \"{1}\"\n\t\t}},\n\t\t{{\n\t\t\t\"Key\": \"description\",\n\t\t\t\"Value\": \"{2}\"\n\t\t}}\n\t\t]\n\t}},\n\t\"Actions\": [\n\t\t{{\n\t\t\t\"Type\": \"{3}\",\n\t\t\t\"Label\": \"{4}\",\n\t\t\t\"Data\": \"{5}\",\n\t\t\t\"Description\": \"{6}\"\n\t\t}}\n\t\t],\n\t\"Images\": {{\n\t\t\"Fields\": [\n\t\t{{\n\t\t\t\"Key\": \"{7}\",\n\t\t\t\"Value\": \"{8}\"\n\t\t}}\n\t\t]\n\t\t}}\n\t}}";
}
