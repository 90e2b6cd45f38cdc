/*
 * Registers a developer cheat menu for the AntViewHeroes domain and implements each menu command
 * as a small handler method. SubscribeCheats builds the group tree through CheatManager.OpenPath.
 * Groups for friends, presence, DrateDor, chat and inbox are added only when their config flags
 * are on. Most handlers either dispatch one injected signal carrying fabricated data, such as fake
 * chat records, challenge events or registration payloads, or call a static Cheat_ helper on
 * IxlaRiaWrapper. The only state kept between calls is two counters that rotate the fake chat
 * messages. Dependencies arrive through [Inject] property setters, so a handler relies on
 * injection having finished before its menu entry can run.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using static NimbleBridge_MessagingService;
using Carrot;
using System;

namespace IxlaRia
{
	public class AntViewHeroesCheats : IxlaRiaCheats, IIxlaRiaCheats
	{
		#pragma warning disable 0436
		/// <summary>
		/// Services and factories the handlers call directly. These are public on both accessors,
		/// unlike the signal properties below.
		/// </summary>
		[Inject] public NimbleMessagingService MessagingService { get; set; }
		[Inject] public NimbleChatService ChatService { get; set; }
		[Inject] public ChallengeManager ChallengeManager { get; set; }			
		[Inject] public NimbleServiceChallengeService ChallengeService { get; set; }	
		[Inject] public IFriendRecordFactory FriendRecordFactory { get; set; }		
		#pragma warning restore 0436

		/// <summary>
		/// Setter-injected controllers. The private getter lets only this class read them; the
		/// identity conflict commands write this controller's state directly.
		/// </summary>
		[Inject] public IdentityReconciliationController IdentityReconciliationController { private get; set; }
		[Inject] public FriendsMenuController FriendsMenuController { private get; set; }

		/// <summary>
		/// Each signal below is dispatched by one or more commands. The command only fires it, and
		/// whatever listens on the signal decides the outcome.
		/// </summary>
		[Inject] public OnSentDirectChatMessageSignal OnSentDirectChatMessageSignal {private get; set;}
		[Inject] public ToasterShowSignal ToasterShowSignal {private get; set;}
		[Inject] public SocialNetworkConnectionGateSignal SocialNetworkConnectionGateSignal {private get; set;}
		[Inject] public ShowNetworkNotAvailableScreenSignal ShowNetworkNotAvailableScreenSignal {private get; set;}
		[Inject] public FriendAddScreenShowSignal FriendAddScreenShowSignal {private get; set;}		
		[Inject] public FriendScreenSetVisibilitySignal FriendScreenSetVisibilitySignal {private get; set;}
		[Inject] public SocialPresenceSetCustomMetadataSignal SocialPresenceSetCustomMetadataSignal {private get; set;}
		[Inject] public FriendRemoveScreenShowSignal FriendRemoveScreenShowSignal {private get; set;}
		[Inject] public FriendScreenCheatAddEntrySignal FriendScreenCheatAddEntrySignal {private get; set;}		
		[Inject] public OpenDrateDorLoginViewSignal OpenDrateDorLoginViewSignal {private get; set;}
		[Inject] public CheatTestRegistrationResponseSignal CheatTestRegistrationResponseSignal {private get; set;}
		[Inject] public InitiateDrateDorRegistrationSignal InitiateDrateDorRegistrationSignal {private get; set;}
		[Inject] public LoginToDrateDorWithCodeSignal LoginToDrateDorWithCodeSignal {private get; set;}
		[Inject] public LoginToDrateDorWithPaswordSignal LoginToDrateDorWithPaswordSignal {private get; set;}
		[Inject] public ResendDrateDorAuthorizeCodeSignal ResendDrateDorAuthorizeCodeSignal {private get; set;}
		[Inject] public CheatCloseRegistrationSuccessViewSignal CheatCloseRegistrationSuccessViewSignal {private get; set;}
		[Inject] public ChallengeInviteSignal ChallengeInviteSignal {private get; set;}
		[Inject] public ChallengeShowScreenSignal ChallengeShowScreenSignal {private get; set;}
		[Inject] public OnChallengeMessageRecievedSignal OnChallengeMessageRecievedSignal {private get; set;}
		[Inject] public ChallengeAcceptSignal ChallengeAcceptSignal {private get; set;}
		[Inject] public ChallengeDeclineSignal ChallengeDeclineSignal {private get; set;}	
		[Inject] public OnChatMessageReceivedSignal OnChatMessageReceivedSignal {private get; set;}
		[Inject] public InboxFetchMessagesSignal InboxFetchMessagesSignal {private get; set;}
		[Inject] public InboxShowViewSignal InboxShowViewSignal {private get; set;}
		[Inject] public InboxClearInboxMessagesSignal InboxClearInboxMessagesSignal {private get; set;}
		[Inject] public SocialButtonSetVisibilitySignal SocialButtonSetVisibilitySignal {private get; set;}	
		[Inject] public IdentitySettingsSetVisibilitySignal IdentitySettingsSetVisibilitySignal { private get; set; }
		[Inject] public IdentityPersonaConflictResolverSetVisibilitySignal IdentityPersonaConflictResolverSetVisibilitySignal { private get; set; }
		[Inject] public NameEntrySetVisibilitySignal NameEntrySetVisibilitySignal {private get; set;}
		
		
		/// <summary>
		/// Fixed recipient ids used only by the three "send dir bob" commands. Each one sends
		/// through the real ChatService rather than a fake signal.
		/// </summary>
		private const string bob1			= "1000144199716";
        private const string bob2			= "1000142525266";
		private const string bob3			= "1000162967141";

		/// <summary>
		/// Slot index into the three-message arrays, shared by ReceiveMessage and
		/// ReceiveSystemMessage. It advances 0, 1, 2 and wraps back to 0. ReceiveFakeFriendMessage
		/// reads it without advancing it.
		/// </summary>
		private int ReceiveMessageCount = 0;
		/// <summary>
		/// Counts ReceiveMessage calls only. Its parity picks the timestamp offset, and its value
		/// prefixes each fake message text.
		/// </summary>
		private int FakeMessageIndex = 0;
		
		/// <summary>
		/// Nothing to set up here, because injected members are filled in after construction.
		/// </summary>
		public AntViewHeroesCheats():base()
		{
		}

		/// <summary>
		/// Root path for every group built in SubscribeCheats except the inbox group. It is also
		/// the key UnsubscribeCheats passes to RemoveAll.
		/// </summary>
		protected override string GetDomainTag() {
			return "AntViewHeroes";
		}

		/// <summary>
		/// Builds the whole menu tree. Groups for the friends, presence, DrateDor, chat and inbox
		/// features are only added when their config flag is on. A disabled feature therefore has
		/// no menu entries, and no handler for it can run.
		/// </summary>
		protected override void SubscribeCheats() 
		{
			base.SubscribeCheats();

			// groupAnt and subGroup are reused variables. Each OpenPath call rebinds them to the
			// group for that path before entries are added.
			CheatCommandGroup groupAnt = CheatManager.OpenPath(GetDomainTag(), "Carrot");
			groupAnt.Add(CheatCommand<string>.Create("MultiLog Test", CommandMultiLogTest));

			groupAnt = CheatManager.OpenPath(GetDomainTag(), "Connection");
			groupAnt.Add(CheatCommand<string>.Create("Connect Notifications & Presence", CommandConnectToFriendsNotificationTest));
			groupAnt.Add(CheatCommand<string>.Create("Network Test", CommandCheckNetworkTest));
			CheatCommandGroup subGroup = groupAnt.OpenPath("HockeyApp");
			subGroup.Add(CheatCommand<string>.Create("Crash Game", CommandCrashGame));
			subGroup.Add(CheatCommand<string>.Create("Create Exception", CommandDoException));

			groupAnt = CheatManager.OpenPath(GetDomainTag(), "Persona");
			groupAnt.Add(CheatCommand<string>.Create("Name Entry", CommandStartNameEntryTest));
			groupAnt.Add(CheatCommand<string>.Create("Display Cached Persona", CommandDisplayCachedPersonaTest));
			subGroup = groupAnt.OpenPath("Coppa");
			// The toggle's starting state is read from the static COPPA flag when the menu is
			// built. CommandSetCoppa writes the flag back when the toggle changes.
			subGroup.Add(CheatToggle.Create("IsCoppa", IxlaRiaUser.StaticIsCoppaCompliant, CommandSetCoppa, string.Empty));

			groupAnt = CheatManager.OpenPath(GetDomainTag(), "Identity");
			groupAnt.Add(CheatCommand<string>.Create("Show Settings View", ShowIdentitySettingsScreen));
			groupAnt.Add(CheatCommand<string>.Create("Trigger Identity Reconciliation screen", ShowIdentityReconciliationScreen));
			subGroup = groupAnt.OpenPath("Conflict screen");
			subGroup.Add(CheatCommand<string>.Create("State: LoadingData", CommandIdentitySetConflictStateLoading));
			subGroup.Add(CheatCommand<string>.Create("State: Loaded", CommandIdentitySetConflictStateLoaded));
			subGroup.Add(CheatCommand<string>.Create("State: Error", CommandIdentitySetConflictStateError));
			subGroup.Add(CheatCommand<string>.Create("Fetch identity data", CommandIdentityFetchConflictedProfileData));

			if(IxlaRiaConfig.GetBool(GeneralConfigKey.EnableFriendsService) == true)
			{			
				groupAnt = CheatManager.OpenPath(GetDomainTag(), "Friends");
				// The Friends and Presence groups both point their fetch entry at
				// CommandFetchFriendsPresenceTest. Both therefore run the same sorted-by-presence
				// fetch.
				groupAnt.Add(CheatCommand<string>.Create("Fetch Friends", CommandFetchFriendsPresenceTest));
				groupAnt.Add(CheatCommand<string>.Create("Friends Log", CommandDisplayFriendsLog));
				subGroup = groupAnt.OpenPath("Screens");
				subGroup.Add(CheatCommand<string>.Create("Show Add Friends", CommandShowAddFriends));
				subGroup.Add(CheatCommand<string>.Create("Show Friends", CommandShowFriends));
				// The initial state comes from UseEntryLimit once, at build time. The handler
				// ignores the bool it receives and calls the controller's own toggle method
				// instead.
				subGroup.Add(CheatToggle.Create("Truncate Entries", FriendsMenuController.UseEntryLimit, CommandToggleTruncateFriendEntries, string.Empty));		
				subGroup = groupAnt.OpenPath("Invites");
				subGroup.Add(CheatCommand<string>.Create("Fetch Invites", CommandFetchInvites));
				subGroup.Add(CheatCommand<string>.Create("Show Invites", CommandShowInvites));
				subGroup.Add(CheatCommand<string>.Create("Entry Invitation Add", CommandFriendEntryInvitationAdd));
				subGroup.Add(CheatCommand<string>.Create("Entry Invitation Remove", CommandFriendEntryInvitationRemove));
				subGroup = groupAnt.OpenPath("Fake Friends");
				// The trailing string is the data argument handed to the handler.
				// CommandCreateFakeFriends parses it as the friend count, so the Bulk entries
				// below differ only in that string.
				subGroup.Add(CheatCommand<string>.Create("Create Fake Friends", CommandCreateFakeFriends, "10"));
				subGroup.Add(CheatCommand<string>.Create("Create UnderAge Friend", CommandCreateUnderAgeFriend));
				subGroup.Add(CheatCommand<string>.Create("Create Facebook Friend", CommandCreateFacebookFriend));
				subGroup.Add(CheatCommand<string>.Create("Create Offline Friend", CommandCreateOfflineFriend));
				subGroup.Add(CheatCommand<string>.Create("Add Invalid Name Friend", CommandCreateInvalidNameFriend));
				subGroup.Add(CheatCommand<string>.Create("Clear Friends", CommandClearFriends));
				subGroup = groupAnt.OpenPath("Bulk Friends");
				subGroup.Add(CheatCommand<string>.Create("Create 50 Fake Friends", CommandCreateFakeFriends, "50"));
				subGroup.Add(CheatCommand<string>.Create("Create 100 Fake Friends", CommandCreateFakeFriends, "100"));
				subGroup.Add(CheatCommand<string>.Create("Create 150 Fake Friends", CommandCreateFakeFriends, "150"));
				subGroup.Add(CheatCommand<string>.Create("Create 200 Fake Friends", CommandCreateFakeFriends, "200"));
			}
			
			if(IxlaRiaConfig.GetBool(GeneralConfigKey.EnablePresenceService) == true)
			{			
				groupAnt = CheatManager.OpenPath(GetDomainTag(), "Presence");
				groupAnt.Add(CheatCommand<string>.Create("Reconnect Presence", CommandReconnectToPresenceService));
				groupAnt.Add(CheatCommand<string>.Create("Fetch Friends With Presence", CommandFetchFriendsPresenceTest));
				groupAnt.Add(CheatCommand<string>.Create("Broadcast Online", CommandBroadcastStatusOnline));
				groupAnt.Add(CheatCommand<string>.Create("Broadcast Offline", CommandBroadcastStatusOffline));
				groupAnt.Add(CheatCommand<string>.Create("Broadcast Busy", CommandBroadcastStatusBusy));
				groupAnt.Add(CheatCommand<string>.Create("Fake Heroes Metadata", CommandFakeHeroesMetadata));
				subGroup = groupAnt.OpenPath("Friend Hacks");
				subGroup.Add(CheatCommand<string>.Create("Set Fake Friend 1 Online", PresenceSetOpponentOnline));
				subGroup.Add(CheatCommand<string>.Create("Set Fake Friend 1 Busy", PresenceSetOpponentBusy));
				subGroup.Add(CheatCommand<string>.Create("Set Fake Friend 1 Offline", PresenceSetOpponentOffline));
				subGroup.Add(CheatCommand<string>.Create("Set UnderAge Friend 1 Online", PresenceSetUnderAgeOpponentOnline));
				subGroup.Add(CheatCommand<string>.Create("Set UnderAge Friend 1 Offline", PresenceSetUnderAgeOpponentOffline));
			}

			groupAnt = CheatManager.OpenPath(GetDomainTag(), "Social");
			groupAnt.Add(CheatCommand<string>.Create("Show Social Button", ShowSocialButtonTest));
			groupAnt.Add(CheatCommand<string>.Create("Hide Social Button", HideSocialButtonTest));

			if(IxlaRiaConfig.GetBool(GeneralConfigKey.EnableDrateDorService) == true)
			{			
				groupAnt = CheatManager.OpenPath(GetDomainTag(), "DrateDor");
				groupAnt.Add(CheatCommand<string>.Create("OpenDrateDorSignUpView", CommandOpenDrateDorSignUpViewTest));
				subGroup = groupAnt.OpenPath("CheatFakeRegistrationResponse");
				// The label and the payload differ. For example, "EMAIL_ALREADY_SENT" dispatches
				// "REQUIRE_CODE", and "EMAIL_INVALID" dispatches a message sentence. Only the
				// payload string reaches CheatTestRegistrationResponseSignal.
				subGroup.Add(CheatCommand<string>.Create("EMAIL_ALREADY_SENT", CommandCheatEARegistrationResponse, "REQUIRE_CODE"));
				subGroup.Add(CheatCommand<string>.Create("EMAIL_ALREADY_REGISTERED", CommandCheatEARegistrationResponse, "REQUIRE_PASSWORD_OR_CODE"));
				subGroup.Add(CheatCommand<string>.Create("TOO_MANY_ATTEMPTS", CommandCheatEARegistrationResponse, "TOO_MANY_ATTEMPTS"));
				subGroup.Add(CheatCommand<string>.Create("EMAIL_INVALID", CommandCheatEARegistrationResponse, "Invalid email format."));
				subGroup.Add(CheatCommand<string>.Create("USER_UNDERAGE", CommandCheatEARegistrationResponse, "USER_UNDERAGE"));
				subGroup.Add(CheatCommand<string>.Create("INVALID_DATE", CommandCheatEARegistrationResponse, "Invalid date format."));
				subGroup.Add(CheatCommand<string>.Create("UNKNOWN_LANGUAGE_CODE", CommandCheatEARegistrationResponse, "UNKNOWN_LANGUAGE_CODE"));
				subGroup.Add(CheatCommand<string>.Create("INVALID_COUNTRY", CommandCheatEARegistrationResponse, "INVALID_COUNTRY"));
				groupAnt.Add(CheatCommand<string>.Create("DrateDorRegister", CommandDrateDorRegisterTest));
				groupAnt.Add(CheatCommand<string>.Create("DrateDorLoginWithCode", CommandDrateDorLoginWithCodeTest));
				groupAnt.Add(CheatCommand<string>.Create("DrateDorLoginWithPassword", CommandDrateDorLoginWithPasswordTest));
				groupAnt.Add(CheatCommand<string>.Create("DrateDorResendCode", CommandDrateDorResendCodeTest));
				groupAnt.Add(CheatCommand<string>.Create("DrateDor GetLoginStatus", CommandDrateDorGetLoginStatus));
				groupAnt.Add(CheatCommand<string>.Create("DrateDor CloseAccountCreatedScreen", CommandDrateDorCloseAccountCreatedView));				
			}

			groupAnt = CheatManager.OpenPath(GetDomainTag(), "Challenge"); 
			groupAnt.Add(CheatCommand<string>.Create("Decline", ChallengeDecline));
			groupAnt.Add(CheatCommand<string>.Create("Accept", ChallengeAccept)); 
			subGroup = groupAnt.OpenPath("Opponent Status");
			subGroup.Add(CheatCommand<string>.Create("Set Opponent Online", ChallengeSetOpponentOnline));
			subGroup.Add(CheatCommand<string>.Create("Set Opponent Offline", ChallengeSetOpponentOffline));
			subGroup = groupAnt.OpenPath("Faked Responses");
			subGroup.Add(CheatCommand<string>.Create("Show Fake Screen", ChallengeShowScreenFaked));
			subGroup.Add(CheatCommand<string>.Create("Invite Fake User", ChallengeInvite));
			subGroup.Add(CheatCommand<string>.Create("Invite Invalid User", ChallengeInviteInvalid));
			subGroup.Add(CheatCommand<string>.Create("Receive Fake Invite", ChallengeInviteFakeReceive));
			subGroup.Add(CheatCommand<string>.Create("Receive Bad Invite", ChallengeInviteBadReceive));
			subGroup.Add(CheatCommand<string>.Create("Receive Fake Decline", ChallengeDeclineFakeReceive));
			subGroup.Add(CheatCommand<string>.Create("Receive Fake Accept", ChallengeAcceptFakeReceive));
			subGroup.Add(CheatCommand<string>.Create("Receive Fake AutoDecline", ChallengeAcceptFakeAutoDecline));
			subGroup.Add(CheatCommand<string>.Create("Set Fake Local Meta", ChallengeFakeLocalMeta));

			if(IxlaRiaConfig.GetBool(GeneralConfigKey.EnableMessagingService) == true)
			{		
				groupAnt = CheatManager.OpenPath(GetDomainTag(), "Chat");
				groupAnt.Add(CheatCommand<string>.Create("Fake From Friend", ReceiveFakeFriendMessage)); 
				groupAnt.Add(CheatCommand<string>.Create("Connect", CommandConnectToMessagingService)); 
				groupAnt.Add(CheatCommand<string>.Create("Disconnect", CommandDisconnectFromMessagingService)); 
				subGroup = groupAnt.OpenPath("Toasts");
				subGroup.Add(CheatCommand<string>.Create("Test Chat", CommandToasterTestBob3)); 
				subGroup.Add(CheatCommand<string>.Create("Test System", CommandToasterSystemTest)); 
				subGroup = groupAnt.OpenPath("Fake Messages");
				subGroup.Add(CheatCommand<string>.Create("ReceiveMessage", ReceiveMessage)); 
				subGroup.Add(CheatCommand<string>.Create("ReceiveSystem", ReceiveSystemMessage)); 
				subGroup.Add(CheatCommand<string>.Create("send dir bob1", CommandTestSendMessageDirectBob1));
				subGroup.Add(CheatCommand<string>.Create("send dir bob2", CommandTestSendMessageDirectBob2));
				subGroup.Add(CheatCommand<string>.Create("send dir bob3", CommandTestSendMessageDirectBob3));
				subGroup.Add(CheatCommand<string>.Create("send signal test", CommandTestSentSignal));
			}

			if(IxlaRiaConfig.GetBool(GeneralConfigKey.EnableInboxService)) 
			{
				// This group is opened under "IxlaRiaTestmain" rather than GetDomainTag(). It sits
				// under a different root from every other group here, so anything keyed on the
				// domain tag does not reach it.
				groupAnt = CheatManager.OpenPath("IxlaRiaTestmain", "Inbox");
				groupAnt.Add(CheatCommand<string>.Create("Fetch Messages", CommandFetchInboxMessages)); 
				groupAnt.Add(CheatCommand<string>.Create("Show Messages Json", CommandListInboxMessagesJson)); 
				subGroup = groupAnt.OpenPath("Remove");
				subGroup.Add(CheatCommand<string>.Create("Remove 1st", CommandRemoveFirstInboxMessage)); 
				subGroup.Add(CheatCommand<string>.Create("Clear Messages", CommandClearAllInboxMessages)); 
				subGroup = groupAnt.OpenPath("Create Fake");
				subGroup.Add(CheatCommand<string>.Create("PlainText", CommandCreateInboxPlainText)); 
				subGroup.Add(CheatCommand<string>.Create("Open URL", CommandCreateInboxURL)); 
				subGroup.Add(CheatCommand<string>.Create("Deeplink", CommandCreateInboxDeeplink)); 
				subGroup.Add(CheatCommand<string>.Create("Claim Reward", CommandCreateInboxClaimReward)); 
				subGroup.Add(CheatCommand<string>.Create("Malformed", CommandCreateInboxMalformed)); 
				subGroup = groupAnt.OpenPath("Advanced");
				subGroup.Add(CheatCommand<string>.Create("Claim Msg 0", CommandInboxClaimMessage, "0")); 
				subGroup.Add(CheatCommand<string>.Create("Claim Msg 1", CommandInboxClaimMessage, "1")); 
				groupAnt.Add(CheatCommand<string>.Create("Show Inbox View", CommandShowInboxView));
			}
		}

		protected override void PostSubscribeCheats()
		{
		}

		private void UnsubscribeCheats()
		{			
			// Exists is checked before Instance is touched, so nothing is removed when no cheat
			// manager exists.
			if(CarrotCheatManager.Exists) 
			{				
				CarrotCheatManager.Instance.RemoveAll(GetDomainTag());
			}
		}
		
		/// <summary>
		/// Only assigns colours to four named log channels and writes no log lines itself.
		/// </summary>
		private void CommandMultiLogTest(string data)
		{
			CarrotMultiLog.Instance.SetFormat("Friend", new CarrotLogChannelFormat(Color.red));
			CarrotMultiLog.Instance.SetFormat("Memory", new CarrotLogChannelFormat(Color.yellow));
			CarrotMultiLog.Instance.SetFormat("Boost", new CarrotLogChannelFormat(Color.green));
			CarrotMultiLog.Instance.SetFormat("Inventory", new CarrotLogChannelFormat(Color.blue));
		}

		private void CommandTestSentSignal(string data)
		{
			// Builds a direct-message record with sender id "123", the current Unix time and a
			// false final flag. It then fires it as if the player had just sent it, so listeners
			// react without any network traffic.
			ChatEventRecord newFakeMessage = ChatEventRecord.CreateDirectMsg ("123", "Hey! Whats up", TimeHelper.GetUtcNowUnixTimeInSeconds(), false);
			OnSentDirectChatMessageSignal.Dispatch (newFakeMessage);		
		}

		private void CommandToasterTestBob3(string data)
		{
			ChatEventRecord chatEventRecord = ChatEventRecord.CreateDirectMsg ("123", "Hey! Whats up", TimeHelper.GetUtcNowUnixTimeInSeconds(), false);
			// The friend record uses the same id "123" as the message, so the toast pairs the
			// message with a matching sender.
			ToasterShowSignal.Dispatch (chatEventRecord, FriendRecordFactory.GetNewFriendRecord("123", "Terry"));
		}

		private void CommandToasterSystemTest(string data)
		{
			// The long system-message body is shown through the same toast signal and fake friend
			// record as the chat toast above.
			ChatEventRecord chatEventRecord = ChatEventRecord.CreateIncomingSystemInternalMsg ("123", "System has ALL the things!  So many things!  Wow, do we have anything going on right now?  I am thinking about heading out to have a sandwich.  Do you want a green monkey?", TimeHelper.GetUtcNowUnixTimeInSeconds());
			ToasterShowSignal.Dispatch (chatEventRecord, FriendRecordFactory.GetNewFriendRecord("123", "Terry"));
		}

		private void CommandConnectToMessagingService(string data)
		{
			// Unlike the fake-message commands, these act on the real injected messaging service.
			MessagingService.Connect ();
		}

		private void CommandDisconnectFromMessagingService(string data)
		{
			MessagingService.Disconnect ();
		}

		private void CommandTestSendMessageDirectBob1(string data)
		{		
			ChatService.SendMessage (bob1, "HEY BOB1: DIRECT MESSAGE");
		}

		private void CommandTestSendMessageDirectBob2(string data)
		{
			ChatService.SendMessage (bob2, "HEY BOB2: DIRECT MESSAGE");
		}

		private void CommandTestSendMessageDirectBob3(string data)
		{
			ChatService.SendMessage (bob3, "HEY BOB3: DIRECT MESSAGE");
		}

		private void CommandReconnectToPresenceService(string data)
		{
			StandaloneReconnectToPresenceServiceTestScript ();
		}

		private void CommandConnectToFriendsNotificationTest(string data)
		{
			StandaloneConnectToFriendsNotificationServiceTestScript ();
		}

		private void CommandCheckNetworkTest(string data)
		{
			// The gate receives both callbacks and runs one of them. CheckNetworkAvailable only
			// logs. CheckNetworkNotAvailable logs and also dispatches the no-network screen.
			var gateResponse = new SocialNetworkConnectionGateResponse ();
			gateResponse.NetworkConnectedAction = CheckNetworkAvailable;
			gateResponse.NetworkNotConnectedAction = CheckNetworkNotAvailable;
			SocialNetworkConnectionGateSignal.Dispatch(gateResponse);
		}

		private void CheckNetworkAvailable()
		{
			Debug.Log ("### Network Available.\n");
		}

		private void CheckNetworkNotAvailable()
		{
			Debug.Log ("### Network Not Available.\n");
			ShowNetworkNotAvailableScreenSignal.Dispatch ();
		}

		private void CommandDisplayCachedPersonaTest(string data)
		{
			SimpleNimbleDisplayCachedPersonaTestScript ();
		}

		private void CommandSetCoppa(bool value, string data)
		{
			// Writes the static flag directly. The change affects every reader of
			// IxlaRiaUser.StaticIsCoppaCompliant, not just this menu.
			IxlaRiaUser.StaticIsCoppaCompliant = value;
		}

		private void CommandFetchInvites(string data)
		{
			IxlaRiaWrapper.Cheat_FetchInvitations ();
		}

		private void CommandShowInvites(string data)
		{
			IxlaRiaWrapper.Cheat_UpdateInvitationsDisplay ();
		}

		private void CommandFetchFriendsPresenceTest(string data)
		{
			StartFetchFriendsPresenceTest ();
		}

		private void CommandDisplayFriendsLog(string data)
		{
			IxlaRiaWrapper.Cheat_UpdateFriendsDisplay ();
		}

		private void CommandShowAddFriends(string data)
		{
			FriendAddScreenShowSignal.Dispatch ();
		}

		private void CommandShowFriends(string data)
		{
			// Opens the friends view with the Show action. The same SocialViewVisibilityParams
			// pattern is used for the social button, identity views and name entry.
			FriendScreenSetVisibilitySignal.Dispatch (new SocialViewVisibilityParams (SocialViewLayerAction.Show));
		}

		private void CommandToggleTruncateFriendEntries(bool value, string data)
		{
			// The toggle's bool is discarded. The controller flips its own truncation setting, so
			// the menu state and controller state move together only while each change goes
			// through this entry.
			FriendsMenuController.CheatToggleTruncateFriendEntries();
		}

		private void CommandBroadcastStatusOnline(string data)
		{
			// The three broadcast commands differ only in the standard status id passed to the
			// wrapper.
			IxlaRiaWrapper.Cheat_BroadcastStatus(UserPresenceStandardStatusID.Online);
		}

		private void CommandBroadcastStatusOffline(string data)
		{
			IxlaRiaWrapper.Cheat_BroadcastStatus(UserPresenceStandardStatusID.Offline);
		}

		private void CommandBroadcastStatusBusy(string data)
		{
			IxlaRiaWrapper.Cheat_BroadcastStatus(UserPresenceStandardStatusID.Busy);
		}

		private void CommandFakeHeroesMetadata(string data)
		{
			// Serializes the nested HeroesTestMeta with pretty-print on, logs the text and sends
			// it as the custom presence metadata string.
			HeroesTestMeta testMeta = new HeroesTestMeta ();
			string testMetaText = JsonUtility.ToJson (testMeta, true);
			Debug.Log ("Setting fake meta text to [" + testMetaText + "]");
			SocialPresenceSetCustomMetadataSignal.Dispatch (testMetaText);
		}

		/// <summary>
		/// A throwaway payload whose two public fields give JsonUtility something to serialize for
		/// the metadata test.
		/// </summary>
		private class HeroesTestMeta
		{
			public float version = 3.4f;
			public float assets = 1.2f;
		}

		private void PresenceSetOpponentOnline(string data)
		{
			// Targets the id built by CreateFakeFriendName(1). That is the same id ReceiveMessage
			// and ReceiveSystemMessage use for their first sender.
			IxlaRiaWrapper.Cheat_FakePresenceOnline (CreateFakeFriendName(1));
		}
		private void PresenceSetOpponentOffline(string data)
		{
			IxlaRiaWrapper.Cheat_FakePresenceOffline (CreateFakeFriendName(1));
		}
		private void PresenceSetOpponentBusy(string data)
		{
			IxlaRiaWrapper.Cheat_FakePresenceBusy (CreateFakeFriendName(1));
		}
		private void PresenceSetUnderAgeOpponentOnline(string data)
		{
			// The underage commands use a literal id rather than the config prefix used by
			// CreateFakeFriendName.
			IxlaRiaWrapper.Cheat_FakeUnderAgePresence ("FakeChild_1", UserPresenceStandardStatusID.Online);
		}
		private void PresenceSetUnderAgeOpponentOffline(string data)
		{
			IxlaRiaWrapper.Cheat_FakeUnderAgePresence ("FakeChild_1", UserPresenceStandardStatusID.Offline);
		}

		private void CommandCreateFakeFriends(string data)
		{
			int numFriends = 0;
			// Data comes from the menu entry, for example "50" creates 50 friends. A string that
			// does not parse, including an empty one, creates nothing.
			if ( int.TryParse (data, out numFriends) == true )
			{
				IxlaRiaWrapper.CreateFakeFriends (numFriends, true, true, string.Empty, string.Empty );
			}
		}

		private void CommandCreateOfflineFriend(string data)
		{
			// One friend made like the default call, except that the last argument carries the
			// Offline status where other calls pass an empty string.
			IxlaRiaWrapper.CreateFakeFriends (1, true, true, string.Empty, UserPresenceStandardStatusID.Offline );
		}

		private void CommandClearFriends(string data)
		{
			IxlaRiaWrapper.Cheat_ClearFriends ();
		}

		private void CommandCreateInvalidNameFriend(string data)
		{
			// Same as a default single fake friend, except that the fourth argument supplies a
			// name made of unusual Unicode characters.
			IxlaRiaWrapper.CreateFakeFriends (1, true, true, " \uF600\u2603\u2155\u2AFB\u33C6", string.Empty );
		}

		private void CommandCreateUnderAgeFriend(string data)
		{
			// Differs from the default single-friend call only in the second flag being false.
			IxlaRiaWrapper.CreateFakeFriends (1, false, true, string.Empty, string.Empty);
		}

		private void CommandCreateFacebookFriend(string data)
		{
			// Differs from the default single-friend call only in the third flag being false.
			IxlaRiaWrapper.CreateFakeFriends (1, true, false, string.Empty, string.Empty);
		}

		private void CommandDeleteFriend(string data)
		{
			// Opens the remove-friend screen for a fabricated record whose id and name are the
			// same literal.
			FriendRemoveScreenShowSignal.Dispatch (FriendRecordFactory.GetNewFriendRecord("1234","1234"));
		}

		private void CommandFriendEntryInvitationAdd(string data)
		{
			// The add entry dispatches 0 and the remove entry dispatches 1. Each then refreshes
			// the invitations display so the change shows up.
			FriendScreenCheatAddEntrySignal.Dispatch(0);
			IxlaRiaWrapper.Cheat_UpdateInvitationsDisplay ();
		}

		private void CommandFriendEntryInvitationRemove(string data)
		{
			FriendScreenCheatAddEntrySignal.Dispatch(1);
			IxlaRiaWrapper.Cheat_UpdateInvitationsDisplay ();
		}

		private void CommandStartNameEntryTest(string data)
		{
			StandaloneNameEntryTestScript ();
		}
		
		private void CommandOpenDrateDorSignUpViewTest(string data)
		{
			OpenDrateDorLoginViewSignal.Dispatch();
		}
		
		private void CommandCheatEARegistrationResponse(string data)
		{
			CheatTestRegistrationResponseSignal.Dispatch(data);
		}
		
		private void CommandDrateDorRegisterTest(string data)
		{
			// Fills the registration request from fixed debug values, with the email taken from
			// DrateDorDebugConstants, and sends it through the normal registration signal.
			DrateDorRegistrationData drateDorReg = new DrateDorRegistrationData();
			drateDorReg.UserDob = "1980-01-01";
			drateDorReg.UserEmail = DrateDorDebugConstants.DRATEDOR_TEST_EMAIL;
			InitiateDrateDorRegistrationSignal.Dispatch(drateDorReg);
		}
		
		private void CommandDrateDorLoginWithCodeTest(string data)
		{
			// The code and password logins both reuse the same debug email, so they act on the
			// account the register command creates.
			DrateDorLoginWithCodeData loginCodeData = new DrateDorLoginWithCodeData();
			loginCodeData.AuthCode = DrateDorDebugConstants.DRATEDOR_TEST_CODE;
			loginCodeData.UserEmail = DrateDorDebugConstants.DRATEDOR_TEST_EMAIL;
			LoginToDrateDorWithCodeSignal.Dispatch(loginCodeData);
		}
		
		private void CommandDrateDorLoginWithPasswordTest(string data)
		{
			DrateDorLoginWithPasswordData loginPasswordData = new DrateDorLoginWithPasswordData();
			loginPasswordData.UserEmail = DrateDorDebugConstants.DRATEDOR_TEST_EMAIL;
			loginPasswordData.AccountPassword = DrateDorDebugConstants.DRATEDOR_TEST_PASSWORD;
			LoginToDrateDorWithPaswordSignal.Dispatch(loginPasswordData);			
		}
		
		private void CommandDrateDorResendCodeTest(string data)
		{
			DrateDorRegistrationResendCodeData resendDrateDorCodeData = new DrateDorRegistrationResendCodeData();
			resendDrateDorCodeData.UserEmail = DrateDorDebugConstants.DRATEDOR_TEST_EMAIL;
			ResendDrateDorAuthorizeCodeSignal.Dispatch(resendDrateDorCodeData);
		}

		private void CommandDrateDorGetLoginStatus(string data)
		{
			IxlaRiaWrapper.GetDrateDorLoginState();
		}
		
		private void CommandDrateDorCloseAccountCreatedView(string data)
		{
			CheatCloseRegistrationSuccessViewSignal.Dispatch(); 
		}
		
		private void ChallengeInvite(string data)
		{
			// Sends a real invite to a fixed persona id. The command status comes back to
			// ChallengeCallback, whose body is empty.
			ChallengeInviteSignal.Dispatch("1000122551824", ChallengeCallback);
		}

		private void ChallengeInviteInvalid(string data)
		{
			ChallengeInviteSignal.Dispatch("XXXXXXXXXXXXXXXX", ChallengeCallback);
		}

		private void ChallengeShowScreenFaked(string data)
		{
			// Guards on Count because FriendRecords[0] is indexed directly. With an empty friends
			// database the command does nothing.
			if (IxlaRiaWrapper.GetFriendsDatabase().Count > 0)
			{
				ChallengeShowScreenSignal.Dispatch(IxlaRiaWrapper.GetFriendsDatabase().FriendRecords[0]);
			}
		}

		private void ChallengeInviteFakeReceive(string data)
		{
			if (IxlaRiaWrapper.GetFriendsDatabase().Count > 0)
			{
				// Fakes an incoming invite from the first stored friend, built with the
				// InviteToBattle message and the literal "meta" and "invalid" arguments. It is fed
				// straight into the received-message signal.
				NimbleServiceChallengeService.ChallengeEvent challengeEvent = new NimbleServiceChallengeService.ChallengeEvent(IxlaRiaWrapper.GetFriendsDatabase().FriendRecords[0].PersonaId, ChallengeMessage.BuildChallengeMessage(NimbleCommands.NimbleChallengeMessage.InviteToBattle, "meta", "invalid"), 0);
				OnChallengeMessageRecievedSignal.Dispatch(challengeEvent);
			}
		}

		private void ChallengeInviteBadReceive(string data)
		{
			// Same fake invite, but from a literal sender id that is not taken from the friends
			// database.
			NimbleServiceChallengeService.ChallengeEvent challengeEvent = new NimbleServiceChallengeService.ChallengeEvent("XXXXXXXXXXXXXXXX", ChallengeMessage.BuildChallengeMessage(NimbleCommands.NimbleChallengeMessage.InviteToBattle, "meta", "invalid"), 0);
			OnChallengeMessageRecievedSignal.Dispatch(challengeEvent);
		}

		private void ChallengeCallback(NimbleCommands.NimbleCommandStatus command)
		{
		}

		private void ChallengeAcceptFakeReceive(string data)
		{
			// The fake accept and decline events use ChallengeManager.CurrentPersonaID as sender,
			// so they look like a reply from the current challenge peer.
			NimbleServiceChallengeService.ChallengeEvent challengeEvent = new NimbleServiceChallengeService.ChallengeEvent(ChallengeManager.CurrentPersonaID, ChallengeMessage.BuildChallengeMessage(NimbleCommands.NimbleChallengeMessage.AcceptBattle, "meta", "invalid"), 0);
			OnChallengeMessageRecievedSignal.Dispatch(challengeEvent);
		}

		private void ChallengeAcceptFakeAutoDecline(string data)
		{
			if (IxlaRiaWrapper.GetFriendsDatabase().Count > 0)
			{
				string personaID = IxlaRiaWrapper.GetFriendsDatabase().FriendRecords[0].PersonaId;	
				// First simulates the auto-decline locally, then sends one for the same persona,
				// using the first friend as in the other fake-receive commands.
				ChallengeManager.SimulateLocalAutoDeclineMessage(personaID);
				ChallengeManager.SendAutoDeclineMessage(personaID, false);
			}
		}

		private void ChallengeDeclineFakeReceive(string data)
		{
			NimbleServiceChallengeService.ChallengeEvent challengeEvent = new NimbleServiceChallengeService.ChallengeEvent(ChallengeManager.CurrentPersonaID, ChallengeMessage.BuildChallengeMessage(NimbleCommands.NimbleChallengeMessage.CancelBattle, "meta", "invalid"), 0);
			OnChallengeMessageRecievedSignal.Dispatch(challengeEvent);
		}

		private void ChallengeFakeLocalMeta(string data)
		{
			// Overwrites the player's challenge metadata with a fixed string.
			ChallengeManager.GameMetadataPlayer = "TEST_META";
		}

		private void ChallengeSetOpponentOnline(string data)
		{
			// Changes the fake presence of the current challenge persona rather than a named fake
			// friend.
			IxlaRiaWrapper.Cheat_FakePresenceOnline (ChallengeManager.CurrentPersonaID);
		}

		private void ChallengeSetOpponentOffline(string data)
		{
			IxlaRiaWrapper.Cheat_FakePresenceOffline (ChallengeManager.CurrentPersonaID);
		}

		private void ChallengeAccept(string data)
		{
			ChallengeAcceptSignal.Dispatch(ChallengeCallback);
		}

		private void ChallengeDecline(string data)
		{
			ChallengeDeclineSignal.Dispatch(ChallengeCallback);
		}

		private void ShowIdentitySettingsScreen(string data)
		{
			IdentitySettingsSetVisibilitySignal.Dispatch(new SocialViewVisibilityParams(SocialViewLayerAction.Show));
		}

		private void ShowIdentityReconciliationScreen(string data)
		{
			IdentityPersonaConflictResolverSetVisibilitySignal.Dispatch(new SocialViewVisibilityParams(SocialViewLayerAction.Show));
		}

		private void CommandIdentitySetConflictStateLoading(string data)
		{
			// These three commands set the conflict screen's state directly, without fetching
			// anything. The real fetch is the separate FetchProfileData command.
			IdentityReconciliationController.CurrentState = IdentityReconciliationState.LoadingData;
		}

		private void CommandIdentitySetConflictStateLoaded(string data)
		{
			IdentityReconciliationController.CurrentState = IdentityReconciliationState.Loaded;
		}

		private void CommandIdentitySetConflictStateError(string data)
		{
			IdentityReconciliationController.CurrentState = IdentityReconciliationState.Error;
		}

		private void CommandIdentityFetchConflictedProfileData(string data)
		{
			IdentityReconciliationController.FetchProfileData();
		}

		private void SimpleNimbleDisplayCachedPersonaTestScript()
		{
			Debug.Log ("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			Debug.Log ("NimbleTest Start.\n");
			Debug.Log ("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			Debug.Log ("@@@@@ NimbleTest: Display current persona.");
			IxlaRiaWrapper.Cheat_DisplayCachedPersona ();
		}


		private void StandaloneNameEntryTestScript()
		{
			Debug.Log ("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			Debug.Log ("IxlaRiaTest Start.\n");
			Debug.Log ("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			Debug.Log ("@@@@@ NimbleTest: Grabbing current persona.");
			// The name entry view opens only inside the callback, after a successful persona
			// request. On failure the callback returns and nothing is shown.
			IxlaRiaWrapper.RequestPersona ((bool success) => 
			{
				if(success == false)
					return;

				Debug.Log ("@@@@@ NimbleTest: Display current persona.");
				IxlaRiaWrapper.Cheat_DisplayCachedPersona ();
				NameEntrySetVisibilitySignal.Dispatch(new SocialViewVisibilityParams(SocialViewLayerAction.Show));
			});
		}

		private void StandaloneReconnectToPresenceServiceTestScript()
		{
            IxlaRiaWrapper.Cheat_ReconnectToNimblePresenceService();
		}

		private void StandaloneConnectToFriendsNotificationServiceTestScript()
		{
			Debug.Log ("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			Debug.Log ("NimbleTest Start.\n");
			Debug.Log ("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@");
			// Notifications are delivered to HandleFriendsNotificationCallback, whose body is
			// empty, so the effect of this command shows only in the wrapper's own handling.
			IxlaRiaWrapper.Cheat_ConnectToFriendsNotificationService(HandleFriendsNotificationCallback);
		}

		private void StartFetchFriendsPresenceTest()
		{
            IxlaRiaWrapper.Cheat_FetchFriendsListSortedByPresence(0, 10);
		}

		public void HandleFriendsNotificationCallback(NimbleBridge_FriendsNotificationService.FriendsNotification notification)
		{
		}

	private void ReceiveMessage(string data)
	{
		// Even FakeMessageIndex gives offset 0. Odd gives -1 scaled by Random.Range(5, 10), which
		// excludes 10 for ints, so 5 to 9 seconds in the past. For example, index 3 with a roll of
		// 7 stamps the message at now - 7.
		int offset = (FakeMessageIndex % 2 == 0) ? 0 : -1;
		offset *= UnityEngine.Random.Range(5, 10);
		long time = TimeHelper.GetUtcNowUnixTimeInSeconds () + offset;

		ChatEventRecord[] fakeMsgArray = new ChatEventRecord[3];
		fakeMsgArray [0] = ChatEventRecord.CreateDirectMsg (CreateFakeFriendName (1), FakeMessageIndex + " Hey my friend this is a very long line of text to see if it gets truncated. Sometimes you need to write and write. time " + time + " offset " + offset, time, false);
		fakeMsgArray [1] = ChatEventRecord.CreateDirectMsg (CreateFakeFriendName (2), FakeMessageIndex + " This is a short line fo text. time " + time + " offset " + offset, time, false);
		fakeMsgArray [2] = ChatEventRecord.CreateDirectMsg (CreateFakeFriendName (3), FakeMessageIndex + " Sweet Bananas I can't beleive that...... time " + time + " offset " + offset, time, false);

		// Only one of the three built records is sent: the one at ReceiveMessageCount. The other
		// two are discarded, and the slot then advances and wraps after 2.
		OnChatMessageReceivedSignal.Dispatch (fakeMsgArray [ReceiveMessageCount], true);	
		FakeMessageIndex++;
		ReceiveMessageCount++;
		if(ReceiveMessageCount > 2){ ReceiveMessageCount = 0; }
	}

	private void ReceiveFakeFriendMessage(string data)
	{
		if (IxlaRiaWrapper.GetFriendsDatabase().Count > 0)
		{
			// Uses the first stored friend as sender with fixed timestamps. The slot comes from
			// ReceiveMessageCount without advancing it, so this repeats whichever slot the other
			// two commands left.
			string personaID = IxlaRiaWrapper.GetFriendsDatabase().FriendRecords[0].PersonaId;		
			ChatEventRecord[] fakeMsgArray = new ChatEventRecord[3];
			fakeMsgArray[0] = ChatEventRecord.CreateDirectMsg (personaID, "Hey my friend this is a very long line of text to see if it gets truncated. Sometimes you need to write and write.", 12334, false);
			fakeMsgArray[1] = ChatEventRecord.CreateDirectMsg (personaID, "This is a short line of text.", 1233444, false);
			fakeMsgArray[2] = ChatEventRecord.CreateDirectMsg (personaID, "Sweet Bananas I can't beleive that.....", 12334444, false);
			OnChatMessageReceivedSignal.Dispatch (fakeMsgArray[ReceiveMessageCount], true);	
		}
	}

	private void ReceiveSystemMessage(string data)
	{
		ChatEventRecord[] fakeMsgArray = new ChatEventRecord[3];
		fakeMsgArray [0] = ChatEventRecord.CreateIncomingSystemInternalMsg (CreateFakeFriendName(1), "Hey my friend this is a very long line of text to see if it gets truncated. Sometimes you need to write and write.", TimeHelper.GetUtcNowUnixTimeInSeconds());
		fakeMsgArray [1] = ChatEventRecord.CreateIncomingSystemInternalMsg (CreateFakeFriendName(2), "This is a short line of text.", TimeHelper.GetUtcNowUnixTimeInSeconds());
		fakeMsgArray [2] = ChatEventRecord.CreateIncomingSystemInternalMsg (CreateFakeFriendName(3), "Sweet Bananas I can't beleive that.....", TimeHelper.GetUtcNowUnixTimeInSeconds());
		// Shares the slot counter with ReceiveMessage but passes false as the second argument,
		// where the direct-message commands pass true.
		OnChatMessageReceivedSignal.Dispatch (fakeMsgArray [ReceiveMessageCount], false);
		ReceiveMessageCount++;
		if(ReceiveMessageCount > 2){ ReceiveMessageCount = 0; }
	}

		private void ShowSocialButtonTest(string data)
		{
			SocialButtonSetVisibilitySignal.Dispatch (new SocialViewVisibilityParams (SocialViewLayerAction.Show));
		}
		private void HideSocialButtonTest(string data)
		{
			SocialButtonSetVisibilitySignal.Dispatch (new SocialViewVisibilityParams (SocialViewLayerAction.Hide));
		}

		private string CreateFakeFriendName(int index)
		{
			// Config prefix plus the index, so with prefix P an index of 2 gives P2.
			return IxlaRiaConfig.Get(GeneralConfigKey.FakeFriendNamePrefix) + index.ToString();
		}



		private void CommandFetchInboxMessages(string data)
		{
			InboxFetchMessagesSignal.Dispatch ();
		}

		private void CommandCreateInboxPlainText(string data)
		{
			// Each fake-inbox command creates one message. The format, action type and text
			// arguments vary, and the trailing strings are left empty where a format has no use
			// for them.
			IxlaRiaWrapper.Cheat_CreateFakeInboxMessages (1, InboxMessageFormat.BasicText,  string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
		}

		private void CommandCreateInboxURL(string data)
		{
			IxlaRiaWrapper.Cheat_CreateFakeInboxMessages (1, InboxMessageFormat.BasicAction,  InboxMessageActionTypes.ActionOpenURL, "Show Me More", "http://www.google.com", string.Empty, string.Empty, string.Empty);
		}

		private void CommandCreateInboxDeeplink(string data)
		{
			IxlaRiaWrapper.Cheat_CreateFakeInboxMessages (1, InboxMessageFormat.BasicAction,  InboxMessageActionTypes.ActionDeeplink, "Take Me There", "store:lemantank", string.Empty, string.Empty, string.Empty);
		}
		
		private void CommandCreateInboxClaimReward(string data)
		{
			// The claim message is the only fake that fills all six string arguments.
			IxlaRiaWrapper.Cheat_CreateFakeInboxMessages (1, InboxMessageFormat.BasicClaim, InboxMessageActionTypes.ActionClaimReward, "Gimme", "claim123456", "100 Gems", "feature", "store_gem_4_banner.png");
		}

		private void CommandCreateInboxMalformed(string data)
		{
			// Creates one malformed message through a separate wrapper call.
			IxlaRiaWrapper.Cheat_CreateMalformedInboxMessages (1);
		}

		private void CommandInboxClaimMessage(string data)
		{
		}

		private void CommandListInboxMessagesJson(string data)
		{
			IxlaRiaWrapper.Cheat_UpdateInboxJsonDisplay ();
		}
		
		private void CommandRemoveFirstInboxMessage(string data)
		{
			// Removes the first stored inbox message through the wrapper. Clear Messages instead
			// goes through InboxClearInboxMessagesSignal.
			IxlaRiaWrapper.Cheat_RemoveFirstInboxMessage ();
		}

		private void CommandShowInboxView(string data)
		{
			InboxShowViewSignal.Dispatch();
		}

		private void CommandClearAllInboxMessages(string data)
		{
			InboxClearInboxMessagesSignal.Dispatch ();
		}

		private void CommandCrashGame(string data)
		{
			// Starts the self-calling Crash method to bring the game down.
			Crash (0);
		}
		
		private void Crash(int i)
		{
			// Calls itself with no exit condition, so the call stack grows until the runtime
			// overflows it.
			Crash(i++);
		}
		
		private void CommandDoException(string data)
		{
			// Throws straight out of the menu handler so an unhandled exception is raised on
			// purpose.
			throw new Exception ("IxlaRia Custom Exception");
		}
	}
}
