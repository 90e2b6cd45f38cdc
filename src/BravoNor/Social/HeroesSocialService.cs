/*
 * Connects the game to the IxlaRia social layer. Start builds the interface component from a
 * prefab, subscribes local handlers and injected strange signals to its events, and instantiates
 * the view prefab. Most public methods then forward calls to that interface or read its status.
 * Identity reconciliation goes through several steps: the interface asks for data on conflicting
 * personas, the game looks it up and answers through a completion signal, and each pick is saved
 * to local data so NotifyAboutIdentityReconciliationHistory can replay it later. Friend info goes
 * through local data the same way, via OnFriendInfoCacheChange and
 * NotifyAboutFriendsInformationCache.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using strange.extensions.signal.impl;
using BravoNor.Engine;
using BravoNor.Progression;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.Audio;
using BravoNor.PVP;
using BravoNor.CopernicusEvents;
using BravoNor.Identity;
using BravoNor.UI;
using IxlaRia;
using IdentityChangedSignal = BravoNor.Identity.IdentityChangedSignal;
using BravoNor.LocalDataStore;
using System.Linq;

namespace BravoNor.Social
{
	/// <summary>
	/// Bridges the game to the IxlaRia social layer. Start must run before nearly every other
	/// member, since most of them call IxlaRiaInterface or HeroesOnlineFriendCountObserver without
	/// a null check.
	/// </summary>
	public class HeroesSocialService : SocialService
	{
		/// <summary>
		/// Every resource path loaded here starts with this prefix. For example, "Social/" +
		/// "Prefabs/AntViewHeroes" loads "Social/Prefabs/AntViewHeroes".
		/// ShowConfirmMinimizeAppScreen uses the same prefix for its popup.
		/// </summary>
		public readonly string SocialBundlePath = "Social/";
		public readonly string AntViewPrefabPath = "Prefabs/AntViewHeroes";
		public readonly string IxlaRiaInterfacePath = "Prefabs/IxlaRiaInterface";

		/// <summary>
		/// Only CreateIxlaRiaInterface assigns this. It stays null when the interface prefab fails
		/// to load, which is why some members check it and others return defaults.
		/// </summary>
		private HeroesIxlaRiaInterface IxlaRiaInterface;
		/// <summary>
		/// Holds whichever instance InstantiateSocialPrefab created most recently. CheatShowMenu
		/// searches its children.
		/// </summary>
		private GameObject AntViewGameObject;
		/// <summary>
		/// Found by name the first time a prefab is instantiated, then reused as the parent for
		/// every later social prefab.
		/// </summary>
		private GameObject ApplicationRootGameObject;
		/// <summary>
		/// ShowPersonaNameSelector stores this callback, and it runs when the name entry view
		/// reports Completed. A later call to ShowPersonaNameSelector replaces it.
		/// </summary>
		private Action PersonaNameSetSuccessAction;
		/// <summary>
		/// Incremented on each failed name-entry submit and reported with the UsernameInput funnel
		/// event. Nothing in this class resets it, so the count carries over if the selector is
		/// opened again.
		/// </summary>
		private int PersonaNameSelectorAttemptsForSuccess;
		/// <summary>
		/// Copy of the persona IDs from the latest reconciliation fetch. Each new fetch replaces it
		/// rather than merging.
		/// </summary>
		private List<string> ConflictedIDs = new List<string>();
		/// <summary>
		/// True only when the last completed lookup returned at least one identity and the
		/// interface existed at that moment.
		/// </summary>
		private bool HasUserDataForConflictedPersonasLoaded;
		private ISocialNetworkBlockingPopup SocialNetworkBlockingPopup;
		/// <summary>
		/// Last count pushed by InvitesCountChangedAction; stays 0 until that event first fires.
		/// </summary>
		private int NumberOfPendingInvites;
		/// <summary>
		/// Created during Start, after the interface exists. OnOnlineFriendsCountChangedSignal and
		/// GetNumberOfFriendsOnline dereference it directly.
		/// </summary>
		private HeroesOnlineFriendCountObserver HeroesOnlineFriendCountObserver;

		private const string ChannelName = "SOCIAL";

		/// <summary>
		/// The injected properties below have private getters, so the container can set them but
		/// other classes cannot read them. GatsClientInterface is the only one with a public
		/// getter.
		/// </summary>
		[Inject]
		public ResourceLoader ResourceLoader
		{
			private get;
			set;
		}

		[Inject]
		public ChannelLogger ChannelLogger
		{
			private get;
			set;
		}

		[Inject]
		public FunnelProgressTracker FunnelProgressTracker
		{
			private get;
			set;
		}

		[Inject]
		public HeroesSocialLocalizer HeroesSocialLocalizer
		{
			private get;
			set;
		}

		[Inject]
		public HeroesSocialResourceLoader HeroesSocialResourceLoader
		{
			private get;
			set;
		}

		[Inject]
		public StartChallengeGameSignal StartChallengeGameSignal
		{
			private get;
			set;
		}

		[Inject]
		public GatsClientInterface GatsClientInterface
		{
			get;
			set;
		}

		[Inject]
		public OnLookUpDataForIdentityReconciliationCompletedSignal OnLookUpDataForIdentityReconciliationCompletedSignal
		{
			private get;
			set;
		}

		[Inject]
		public IdentityChangedSignal IdentityChangedSignal
		{
			private get;
			set;
		}

		[Inject]
		public LookUpDataForIdentityReconciliationSignal LookUpDataForIdentityReconciliationSignal
		{
			private get;
			set;
		}

		[Inject]
		public OnlineRequiredForIdentityReconciliationSignal OnlineRequiredForIdentityReconciliationSignal
		{
			private get;
			set;
		}

        [Inject]
        public GenericSoundSignal SoundSignal
        {
            private get;
            set;
        }

        [Inject]
        public OnChatMessageSignal OnChatMessageSignal
        {
            private get;
            set;
        }

        [Inject]
        public OnPendingInviteSignal OnPendingInviteSignal
        {
            private get;
            set;
        }

        /// <summary>
        /// This is not injected. It exposes the observer's own signal, so listeners can only
        /// subscribe once Start has created the observer.
        /// </summary>
        public Signal<int> OnOnlineFriendsCountChangedSignal
        {
            get
            {
                return HeroesOnlineFriendCountObserver.OnOnlineFriendsCountChangedSignal;
            }
        }

		[Inject]
		public TryDisplayFriendsScreenSignal TryDisplayFriendsScreenSignal
		{
			private get;
			set;
		}

		[Inject]
		public SocialTelemetryService SocialTelemetryUtilities
		{
			private get;
			set;
		}

		[Inject]
		public NimbleNetwork NimbleNetworkWrapper
		{
			private get;
			set;
		}

		[Inject]
        public SocialLoginStatusChangedSignal SocialLoginStatusChangedSignal
        {
			private get;
			set;
		}

		[Inject]
		public SocialIdentityReconciliationSignal SocialIdentityReconciliationSignal
		{
			private get;
			set;
		}

		[Inject]
		public SocialAccountSelectionSignal SocialAccountSelectionSignal
		{
			private get;
			set;
		}

		[Inject]
		public INetworkMonitorService NetworkMonitorService
		{
			private get;
			set;
		}

		[Inject]
		public MinimizeAndroidAppSignal MinimizeAndroidAppSignal
		{
			private get;
			set;
		}

		[Inject]
		public LocalDataProvider LocalDataProvider
		{
			private get;
			set;
		}

		[Inject]
		public HandleClientChallengeOverrideRequestSignal HandleClientChallengeOverrideRequestSignal
		{
			private get;
			set;
		}

		[Inject]
		public SocialPresenceSetCustomMetadataSignal SocialPresenceSetCustomMetadataSignal
		{
			private get;
			set;
		}

		[Inject]
		public SocialChallengeAllowClientOpponentDenialSignal SocialChallengeAllowClientOpponentDenialSignal
		{
			private get;
			set;
		}

		[Inject]
		public SocialChallengeGetClientOpponentDenialReasonSignal SocialChallengeGetClientOpponentDenialReasonSignal
		{
			private get;
			set;
		}

		/// <summary>
		/// Reads the "AntelopeSocialActive" GATS flag, defaulting to true, and returns its inverse:
		/// flag true gives false (not kill-switched), flag false gives true. Every call logs the
		/// value, and several public members call this before doing anything else.
		/// </summary>
		public bool IsKillSwitched()
		{
			//If called before feature definitions are populated, default value is used.
			bool SocialActiveGATS = GatsClientInterface.GetBooleanProperty("AntelopeSocialActive", true);
			ChannelLogger.LogDebug(ChannelName, "Social Active via GATS : " + SocialActiveGATS);
			return !SocialActiveGATS;
		}

		/// <summary>
		/// Offline means the network wrapper reports a status that is not OK. OnPlayerChoseIdentity
		/// relies on this to decide whether an identity switch may go ahead.
		/// </summary>
		public bool IsOffline()
		{
			return !NimbleNetworkWrapper.IsNetworkStatusOk();
		}

		/// <summary>
		/// Returns the stored list itself, not a copy. Changes made by a caller stay in place until
		/// the next reconciliation fetch replaces the list.
		/// </summary>
		public List<string> GetConflictedPersonaIDs()
		{
			return ConflictedIDs;
		}

		public bool HasConflictedPersonaUserDataFromGameServer
		{
			get
			{
				return HasUserDataForConflictedPersonasLoaded;
			}
		}

		/// <summary>
		/// The service status check handles initialization that finished before any listener was
		/// attached. The subscriptions added afterwards handle initialization events that arrive
		/// later. Everything inside the block runs only when the interface component was created.
		/// </summary>
		public virtual void Start(Action onNimbleInitializeInvoked, Action onNimbleInitializeFailedWithoutIdentity)
		{
			ChannelLogger.LogVerbose(ChannelName, "Starting up Social Service");

			CreateIxlaRiaInterface();

			if (IxlaRiaInterface != null)
			{
				// The reconciliation screen starts out disallowed; callers enable it later through
				// SetAllowIdentityReconciliationScreen.
				SetAllowIdentityReconciliationScreen(false);
				AddListenersForSocialViews();
				AddListenersForIdentityReconciliation();
				AddListenersForSecondaryAuthenticators();
				AddListenersForIxlaRiaTelemetry();
				AddListenersForChat();
				AddLoginStatusIdentityConflictListener();
				AddListenersForFriendServices();
				// The observer's constructor takes the interface, so it can only be built inside
				// this block, after the interface exists.
				InitOnlineFriendCountChangedObserver();
				AddListenersForChallengeOverride();
				AddListenersForChallengeDenialChecks();

				// At most one callback runs here, and NimbleInitializeInvoked takes precedence
				// over NimbleInitializeFailedWithoutIdentityInvoked.
				var status = IxlaRiaInterface.GetServiceStatus();
				if (status.NimbleInitializeInvoked)
				{
					onNimbleInitializeInvoked();
				}
				else if (status.NimbleInitializeFailedWithoutIdentityInvoked)
				{
					onNimbleInitializeFailedWithoutIdentity();
				}

				AddListenersForNimbleInitialization(onNimbleInitializeInvoked, onNimbleInitializeFailedWithoutIdentity);
				IxlaRiaInterface.ChallengeReadyForPlayAction += HandleChallengeReadyForPlay;
			}

			// This has to run after CreateIxlaRiaInterface. InstantiateSocialPrefab overwrites
			// AntViewGameObject each time, so the view prefab must be the last one made;
			// CheatShowMenu searches under it.
			InstantiateSocialPrefab(AntViewPrefabPath);
			// Both setup methods do nothing when the interface is null, so the loader and
			// localizer are only handed over after a successful creation.
			SetupResourceLoader();
			SetupLocalizer();
			// Network monitoring starts whether or not the interface was created.
			NetworkMonitorService.StartMonitor();
		}

		void AddListenersForNimbleInitialization(Action onNimbleInitializeInvoked, Action onNimbleInitializeFailedWithoutIdentity)
		{
			IxlaRiaInterface.NimbleInitializeInvokedAction += onNimbleInitializeInvoked;
			IxlaRiaInterface.NimbleInitializeFailedWithoutIdentityAction += onNimbleInitializeFailedWithoutIdentity;
		}

		/// <summary>
		/// Starts the identity component in offline mode. There is no null check, so this needs a
		/// successful Start.
		/// </summary>
		public void TriggerStandaloneInitiateIdentityComponent()
		{
			IxlaRiaInterface.IdentityStartOffline();
		}

		void AddListenersForSocialViews()
		{
			IxlaRiaInterface.ViewStatusEventAction += OnSocialViewStatusEvent;
		}

		/// <summary>
		/// Handles status events for every social view. A null event is ignored, and a Loaded
		/// action is handled before the view type is checked.
		/// </summary>
		void OnSocialViewStatusEvent(SocialViewStatusParams data)
		{
			if (data == null)
			{
				return;
			}

			// Loaded only plays the load sound and returns. The view-specific handlers below never
			// receive a Loaded action.
			if(data.Action == SocialViewAction.Loaded)
			{
				PlayScreenViewLoadedSound(data.ViewObject);
				return;
			}

			// Any view other than NameEntry or IdentityConflictResolver is ignored for non-Loaded
			// actions.
			switch (data.View)
			{
				case SocialViewLayer.NameEntry:
					OnSocialViewStatusEventNameEntry(data);
					break;
                case SocialViewLayer.IdentityConflictResolver:
                    OnSocialViewStatusEventIdentityConflictResolver(data);
                    break;
			}
		}

		void PlayScreenViewLoadedSound(GameObject viewObject)
		{
			// Derives the audio event name from the view object's name. For example,
			// "FriendsScreen(Clone)" becomes "Play_ScreenLoaded_FriendsScreen" before sanitizing.
			// Unity appends "(Clone)" to instantiated objects, and removing it makes the name
			// match the prefab.
			string socialAntViewName = string.Format("Play_ScreenLoaded_{0}", viewObject.name);
			socialAntViewName = socialAntViewName.Replace("(Clone)", string.Empty);
			socialAntViewName = AudioEventNameSanitizer.Sanitize(socialAntViewName);

			BravoNor.Game.GenericSoundData soundData = new BravoNor.Game.GenericSoundData(socialAntViewName);
			SoundSignal.Dispatch(soundData);
		}

		/// <summary>
		/// The blocking popup, when one is set, is told about the press but does not by itself make
		/// this return true. The result is true only when an open social view has an
		/// AndroidBackButtonHandler.
		/// </summary>
		public bool HandleAndroidBackButton()
		{
			ISocialNetworkBlockingPopup SocialNetworkblockingPopup = GetSocialNetworkBlockingPopup();
			if (SocialNetworkblockingPopup != null)
			{
				SocialNetworkblockingPopup.OnBackPressed();
			}

			if (IxlaRiaInterface != null)
			{
				List<GameObject> currentAntViewGameObjects = IxlaRiaInterface.ViewGetAllGameObjects();

				//Start from the end of the list, which would have the latest game object added to the view
				for (int index = currentAntViewGameObjects.Count - 1; index >= 0; --index)
				{
					GameObject screen = currentAntViewGameObjects[index];
					AndroidBackButtonHandler buttonHandler = screen.GetComponent<AndroidBackButtonHandler>();
					if (buttonHandler == null)
					{
						continue;
					}
					// Only the topmost view with a handler receives the press; views beneath it
					// are left alone.
					HandleAndroidButtonBehaviour(screen, buttonHandler);
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// The handler's own event is invoked before the configured behaviour is applied.
		/// Behaviours other than the three listed get only that event.
		/// </summary>
		void HandleAndroidButtonBehaviour(GameObject screen, AndroidBackButtonHandler buttonHandler)
		{
			buttonHandler.OnBackButtonPressed.Invoke();

			switch (buttonHandler.BackButtonBehaviour)
			{
				case BackButtonBehaviour.GoToPreviousScreen:
				case BackButtonBehaviour.ClosePopUp:
					PopSocialScreen (screen);
					break;
				case BackButtonBehaviour.MinimizeApp:
					ShowConfirmMinimizeAppScreen ();
					break;
			}
		}

		/// <summary>
		/// Closes the screen through its own close signal, the same path as its close button. A
		/// GameObject without a ScreenView stays open, yet the caller still reports the back press
		/// as handled.
		/// </summary>
		void PopSocialScreen(GameObject go)
		{
			ScreenView screenView = go.GetComponent<ScreenView> ();

			if (screenView == null)
			{
				return;
			}

			screenView.OnCloseButtonClickedSignal.Dispatch ();
		}

		/// <summary>
		/// Each call force-loads a new confirmation popup and attaches a listener to it; pressing
		/// Yes dispatches the minimize signal.
		/// </summary>
		void ShowConfirmMinimizeAppScreen()
		{
			ConfirmMinimizeAppView confirmMinimizeAppView = IxlaRiaInterface.ViewForceLoad<ConfirmMinimizeAppView>(SocialBundlePath + "Prefabs/ConfirmMinimizeAppPopup");
			confirmMinimizeAppView.OnYesPressedSignal.AddListener (MinimizeAndroidAppSignal.Dispatch);
		}

        private void AddListenersForChat()
        {
            IxlaRiaInterface.ChatUnreadMessageCountChangedAction += OnChatUnreadMessageCountChanged;
        }

        private void OnChatUnreadMessageCountChanged(ChatLog log)
        {
            this.OnChatMessageSignal.Dispatch(log);
        }

        /// <summary>
        /// Returns 0 when the interface was never created, unlike most other getters here.
        /// </summary>
        public int GetChatUnreadMessageCount()
        {
            return IxlaRiaInterface == null ? 0 : IxlaRiaInterface.ChatGetUnreadMessageCount();
        }

        /// <summary>
        /// Reflects the latest OnNumberOfInvitesChanged value, not a live query.
        /// </summary>
        public int GetPendingInvitesCount()
        {
            return NumberOfPendingInvites;
        }

        public bool GetFriendsAndInvitesFetchedFlag()
        {
            return IxlaRiaInterface.GetServiceStatus().FriendsAndInvitesFetched;
        }

		/// <summary>
		/// Override requests from the interface go straight to the injected signal's Dispatch, so
		/// that signal's listeners respond to them.
		/// </summary>
		void AddListenersForChallengeOverride()
		{
			IxlaRiaInterface.ChallengeAllowClientOverrideAction += HandleClientChallengeOverrideRequestSignal.Dispatch;
		}

		/// <summary>
		/// Wires both directions: the game's metadata signal calls into the interface, and the
		/// interface's denial queries are forwarded to game signals.
		/// </summary>
		void AddListenersForChallengeDenialChecks()
		{
			SocialPresenceSetCustomMetadataSignal.AddListener(IxlaRiaInterface.PresenceSetCustomMetadata);
			IxlaRiaInterface.ChallengeAllowClientOpponentDenialAction += SocialChallengeAllowClientOpponentDenialSignal.Dispatch;
			IxlaRiaInterface.ChallengeGetClientOpponentDenialReasonAction += SocialChallengeGetClientOpponentDenialReasonSignal.Dispatch;
		}

		/// <summary>
		/// The signal receives a new ChallengeState object built from the original, so it never
		/// holds the instance the interface is clearing on the next line.
		/// </summary>
		void HandleChallengeReadyForPlay(ChallengeState challengeState)
		{
			ChallengeState socialServiceChallengeState = CloneChallengeState(challengeState);

			IxlaRiaInterface.ChallengeClearState();

			//At this point, USL no longer needs to cache the challengeState object - that responsibility can now be passed onto the a signal.
			StartChallengeGameSignal.Dispatch(socialServiceChallengeState);
		}

		public void CloseAllSocialScreenViews()
		{
			IxlaRiaInterface.ViewCloseAllScreens();
		}

		public bool AreSocialScreenViewsOpen()
		{
			return IxlaRiaInterface.ViewHasAnyOpen();
		}

		/// <summary>
		/// There is a single slot. Setting a popup replaces the previous one, and passing null
		/// stops HandleAndroidBackButton from notifying any popup.
		/// </summary>
		public void SetSocialNetworkBlockingPopup(ISocialNetworkBlockingPopup screen)
		{
			SocialNetworkBlockingPopup = screen;
		}

		public ISocialNetworkBlockingPopup GetSocialNetworkBlockingPopup()
		{
			return SocialNetworkBlockingPopup;
		}

		/// <summary>
		/// Only these four members are carried over; any other member of ChallengeState keeps its
		/// default value in the copy.
		/// </summary>
		ChallengeState CloneChallengeState(ChallengeState original)
		{
			var clone = new ChallengeState { 
				GameMetadataOpponent = original.GameMetadataOpponent,
				GameMetadataPlayer = original.GameMetadataPlayer,
				PersonaID = original.PersonaID,
				Status = original.Status
			};

			return clone;
		}

        /// <summary>
        /// The interface's secondary authenticator and conflict resolution events are translated
        /// into the game's login status and reconciliation signals.
        /// </summary>
        void AddListenersForSecondaryAuthenticators()
        {
            IxlaRiaInterface.SecondaryAuthenticatorStatusEventAction += OnSocialSecondaryAuthenticatorStatusEvent;
            IxlaRiaInterface.ConflictResolveWithIdentityChangeAction += OnConflictResolvedWithIdentityChange;
            IxlaRiaInterface.ConflictResolveWithoutIdentityChangeAction += OnConflictResolvedWithoutIdentityChange;
        }

        public void SetAllowIdentityReconciliationScreen(bool val)
        {
            IxlaRiaInterface.IdentityReconciliationScreenSetAllowed(val);
        }

		/// <summary>
		/// Adds three interface events and the game's lookup-completed signal.
		/// RemoveListenersForIdentityReconciliation removes exactly these four, and Start is the
		/// only place they are added.
		/// </summary>
		void AddListenersForIdentityReconciliation()
		{
			IxlaRiaInterface.StartFetchDataForIdentityReconciliationAction += OnStartFetchDataForIdentityReconciliationSignal;
			IxlaRiaInterface.TriggerGameToSoftRestartAction += OnPlayerChoseIdentity;
			IxlaRiaInterface.SaveToIdentityReconciliationHistoryAction += OnIdentityPicked;

            OnLookUpDataForIdentityReconciliationCompletedSignal.AddListener(OnFetchDataForIdentityReconciliationCompleted);
		}

		private void RemoveListenersForIdentityReconciliation()
		{
			IxlaRiaInterface.StartFetchDataForIdentityReconciliationAction -= OnStartFetchDataForIdentityReconciliationSignal;
			IxlaRiaInterface.TriggerGameToSoftRestartAction -= OnPlayerChoseIdentity;
			IxlaRiaInterface.SaveToIdentityReconciliationHistoryAction -= OnIdentityPicked;

			OnLookUpDataForIdentityReconciliationCompletedSignal.RemoveListener(OnFetchDataForIdentityReconciliationCompleted);
		}

		private void AddListenersForIxlaRiaTelemetry()
		{
			IxlaRiaInterface.SendIxlaRiaTelemetryAction += OnIxlaRiaTelemetryEvent;
		}

		private void RemoveListenersForIxlaRiaTelemetry()
		{
			IxlaRiaInterface.SendIxlaRiaTelemetryAction -= OnIxlaRiaTelemetryEvent;
		}

		/// <summary>
		/// Forwards IxlaRia telemetry events unchanged to the telemetry service.
		/// </summary>
		private void OnIxlaRiaTelemetryEvent(string eventType, Dictionary<string, string> eventParams)
		{
			SocialTelemetryUtilities.ProcessTelemetryEvent(eventType, eventParams);
		}

		/// <summary>
		/// Appends one selection record to the persisted history, creating the containers on first
		/// use, then saves right away. The candidate list is copied, so the caller's list can
		/// change without affecting the record. A repeated pick is appended again.
		/// </summary>
		void OnIdentityPicked(List<string> personaIdsToPickFrom, string personaIDPicked)
		{
			var localData = LocalDataProvider.GetLocalData ();

			if (localData.ProfileSelectionHistory == null) {
				localData.ProfileSelectionHistory = new IdentityReconciliationHistory ();
			}

			if (localData.ProfileSelectionHistory.Selections == null) {
				localData.ProfileSelectionHistory.Selections = new System.Collections.Generic.List<IdentityReconciliationSelections> ();
			}

			IdentityReconciliationSelections selections = new IdentityReconciliationSelections ();

			selections.IdentitiesToPickFrom = new System.Collections.Generic.List<string> (personaIdsToPickFrom);
			selections.IdentityPicked = personaIDPicked;

			localData.ProfileSelectionHistory.Selections.Add (selections);

			LocalDataProvider.PersistLocalData ();
		}

		/// <summary>
		/// Replays every stored selection into the interface in stored order. The history is left
		/// in place afterwards, and an absent or empty history sends nothing.
		/// </summary>
		public void NotifyAboutIdentityReconciliationHistory()
		{
			var localData = LocalDataProvider.GetLocalData ();

			if (localData.ProfileSelectionHistory == null || localData.ProfileSelectionHistory.Selections == null || localData.ProfileSelectionHistory.Selections.Count == 0)
			{
				return;
			}

			foreach (IdentityReconciliationSelections selection in localData.ProfileSelectionHistory.Selections) {
				IxlaRiaInterface.IdentityReconciliationHistoryAddEntry (selection.IdentitiesToPickFrom, selection.IdentityPicked);
			}
		}

		/// <summary>
		/// Each persona's entry keeps only the IsCoppaCompliant flag from the incoming info and
		/// replaces any earlier entry. The data is saved after every change.
		/// </summary>
		void OnFriendInfoCacheChange(string personaID, FriendCachedInformation info)
		{
			var localData = LocalDataProvider.GetLocalData ();

			if (localData.FriendsInformationCache == null)
			{
				localData.FriendsInformationCache = new FriendsInformationCache ();
			}

			if (localData.FriendsInformationCache.FriendInfo == null)
			{
				localData.FriendsInformationCache.FriendInfo = new Dictionary<string, FriendInformation> ();
			}

			FriendInformation cachedInfo = new FriendInformation();

			cachedInfo.IsCoppaCompliant = info.IsCoppaCompliant;

			// Both branches end with the new entry stored under personaID.
			if (!localData.FriendsInformationCache.FriendInfo.ContainsKey (personaID))
			{
				localData.FriendsInformationCache.FriendInfo.Add (personaID, cachedInfo);
			}
			else
			{
				localData.FriendsInformationCache.FriendInfo [personaID] = cachedInfo;
			}

			LocalDataProvider.PersistLocalData ();
		}

		/// <summary>
		/// Converts each persisted entry back into the interface's cache type and sends them all as
		/// one dictionary. If nothing is stored, the interface's cache is left untouched.
		/// </summary>
		public void NotifyAboutFriendsInformationCache()
		{
			var localData = LocalDataProvider.GetLocalData ();

			if (localData.FriendsInformationCache == null || localData.FriendsInformationCache.FriendInfo == null || localData.FriendsInformationCache.FriendInfo.Count == 0)
			{
				return;
			}

			Dictionary<string, FriendCachedInformation> cachedFriendsInfo = new Dictionary<string, FriendCachedInformation> ();

			foreach (var entrySet in localData.FriendsInformationCache.FriendInfo) {
				cachedFriendsInfo.Add (entrySet.Key, new FriendCachedInformation (entrySet.Value.IsCoppaCompliant));
			}

			IxlaRiaInterface.FriendsSetInfoCache (cachedFriendsInfo);
		}

        public void ShowIdentityReconciliationScreen()
        {
            IxlaRiaInterface.ViewSetVisibility(SocialViewLayer.IdentityConflictResolver, new SocialViewVisibilityParams(SocialViewLayerAction.Show));
        }

        /// <summary>
        /// Builds GameIdentityData in the same order as set.DataSet; for example, three records
        /// produce an array of three. An empty set, or a missing interface, sets the loaded flag to
        /// false and sends nothing back.
        /// </summary>
        void OnFetchDataForIdentityReconciliationCompleted(IdentityDataSet set)
        {
            IxlaRia.IdentityData[] identityDataList = new IxlaRia.IdentityData[set.DataSet.Count];
            for (int index = 0; index < set.DataSet.Count; ++index)
            {
                identityDataList[index] = new GameIdentityData(set.DataSet[index].Index, set.DataSet[index].PersonaID, set.DataSet[index].LastPlayed, set.DataSet[index].CardsCollected);
            }

            if (IxlaRiaInterface != null && identityDataList.Length > 0)
            {
                HasUserDataForConflictedPersonasLoaded = true;
                if (HasUserDataForConflictedPersonasLoaded)
                {
                    IxlaRiaInterface.IdentityReconciliationUpdatedWithAppendedGameData(identityDataList);
                }
            }
            else
            {
                HasUserDataForConflictedPersonasLoaded = false;
            }
        }

        /// <summary>
        /// Test hook that enters the same fetch path the interface event uses.
        /// </summary>
        public void Cheat_StartFetchDataForIdentityReconciliationSignal(List<string> personaIDs)
        {
            OnStartFetchDataForIdentityReconciliationSignal(personaIDs);
        }

		/// <summary>
		/// Stores the conflicting IDs, then asks the game to look up their data. The answer comes
		/// back through OnLookUpDataForIdentityReconciliationCompletedSignal to
		/// OnFetchDataForIdentityReconciliationCompleted.
		/// </summary>
		void OnStartFetchDataForIdentityReconciliationSignal(List<string> personaIDs)
		{
			ConflictedIDs = new List<string>(personaIDs);
			LookUpDataForIdentityReconciliationSignal.Dispatch();
		}

		/// <summary>
		/// When online, this instance detaches its reconciliation and telemetry handlers before
		/// announcing the identity change, so it stops reacting to those events from then on. When
		/// offline, nothing is detached and only the online-required signal fires, so the interface
		/// can trigger this again later.
		/// </summary>
		void OnPlayerChoseIdentity()
		{
			if (!IsOffline())
			{
				RemoveListenersForIdentityReconciliation();
				RemoveListenersForIxlaRiaTelemetry();
				IdentityChangedSignal.Dispatch();
			}
			else
			{
				OnlineRequiredForIdentityReconciliationSignal.Dispatch();
			}
		}

		/// <summary>
		/// Subscribes to invite count changes, friend and invite database additions, and friend
		/// info cache changes.
		/// </summary>
		void AddListenersForFriendServices()
		{
			IxlaRiaInterface.InvitesCountChangedAction += OnNumberOfInvitesChanged;
			IxlaRiaInterface.FriendsAndInvitesAddedToDatabaseAction += OnSuccessfullyAddedFriendsAndInvitesToDatabase;
            IxlaRiaInterface.FriendInfoCacheChangedAction += OnFriendInfoCacheChange;
		}

		void InitOnlineFriendCountChangedObserver()
		{
			HeroesOnlineFriendCountObserver = new HeroesOnlineFriendCountObserver (this.IxlaRiaInterface);
		}

		public UnityEngine.Sprite GetFacebookPicGivenPersonaID(string personaID)
		{
			return IxlaRiaInterface.GetImageForPersonaID (personaID);
		}

		void OnSuccessfullyAddedFriendsAndInvitesToDatabase()
		{
			TryDisplayFriendsScreenSignal.Dispatch ();
		}

		/// <summary>
		/// If the prefab fails to load, IxlaRiaInterface stays null, and Start skips all the event
		/// wiring.
		/// </summary>
		void CreateIxlaRiaInterface()
		{
			var IxlaRiaInterfaceObject = InstantiateSocialPrefab(IxlaRiaInterfacePath);

			if (IxlaRiaInterfaceObject != null)
			{
				// The interface prefab carries the game's interface component; where the prefab's
				// art is not shipped, the component is added to its blank copy.
				IxlaRiaInterface = IxlaRiaInterfaceObject.GetComponent<HeroesIxlaRiaInterface>();
				if (IxlaRiaInterface == null)
				{
					IxlaRiaInterface = IxlaRiaInterfaceObject.AddComponent<HeroesIxlaRiaInterface>();
				}
			}
		}

		/// <summary>
		/// Loads the prefab and instantiates it under ApplicationRoot when that object exists.
		/// Passing false to SetParent keeps the prefab's local transform values. A load failure
		/// logs an error and returns null without touching AntViewGameObject.
		/// </summary>
		GameObject InstantiateSocialPrefab(string path)
		{
			var ixlaRiaGameObjectBase = ResourceLoader.LoadResource<GameObject> (SocialBundlePath + path);
			if (ixlaRiaGameObjectBase == null)
			{
				ChannelLogger.LogError(ChannelName, "ixlaRiaGameObjectBase is null.");
				return null;
			}

			AntViewGameObject = UnityEngine.Object.Instantiate (ixlaRiaGameObjectBase);

			//Cache it to make the initial social load after the service is initialized a bit faster.
			ApplicationRootGameObject = ApplicationRootGameObject ?? GameObject.Find("ApplicationRoot");

			if (ApplicationRootGameObject != null)
			{
				AntViewGameObject.transform.SetParent(ApplicationRootGameObject.transform, false);
			}

			return AntViewGameObject;
		}

		void SetupResourceLoader()
		{
			if (IxlaRiaInterface != null)
			{
				IxlaRiaInterface.ViewSetResourceLoader(HeroesSocialResourceLoader);
			}
		}

		void SetupLocalizer()
		{
			if (IxlaRiaInterface != null)
			{
				IxlaRiaInterface.ViewSetLocalizer(HeroesSocialLocalizer);
			}
		}

		/// <summary>
		/// The interface is started in both cases; the kill switch only chooses the Disabled
		/// configuration.
		/// </summary>
		public void InitiateSocialComponents()
		{
			var startConfig = IsKillSwitched() ? SocialStartConfig.Disabled : SocialStartConfig.Enabled;
			IxlaRiaInterface.SocialStartService(startConfig);
		}

		/// <summary>
		/// When kill-switched, this returns false without reaching the interface;
		/// GetUserPersonaDisplayName likewise returns an empty string.
		/// </summary>
		public bool IsUserPersonaDisplayNameSet()
		{
			if (IsKillSwitched())
			{
				return false;
			}

			return IxlaRiaInterface.HasPersonaNameBeenSet();
		}

		public string GetUserPersonaDisplayName()
		{
			if (IsKillSwitched())
			{
				return string.Empty;
			}

			return IxlaRiaInterface.GetPersonaName();
		}

		public void CoppaAgeEnteredForEditor(int age)
		{

		}

		/// <summary>
		/// Tells the interface the user's age input has changed. There is no null check.
		/// </summary>
		public void CoppaAgeEntered()
		{
			IxlaRiaInterface.UserCoppaAgeChanged();
		}

		/// <summary>
		/// Checks run in order: kill switch, which returns silently, then a missing interface,
		/// which logs an error. The UsernamePrompt funnel event is recorded every time the selector
		/// is actually shown.
		/// </summary>
		public virtual void ShowPersonaNameSelector(Action personaNameSetSuccessAction)
		{
			if (IsKillSwitched())
			{
				return;
			}

			ChannelLogger.LogVerbose(ChannelName, "Show Persona Name Selector");

			if (IxlaRiaInterface == null)
			{
				ChannelLogger.LogError(ChannelName, "Unable to show name selector. IxlaRiaInterface is null.");
				return;
			}

			FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.UsernamePrompt);

			PersonaNameSetSuccessAction = personaNameSetSuccessAction;
			IxlaRiaInterface.ViewSetVisibility(SocialViewLayer.NameEntry, new SocialViewVisibilityParams(SocialViewLayerAction.Show));
		}

		/// <summary>
		/// Submit failures raise the attempt count. Completed reports that count with the
		/// UsernameInput funnel event and runs the stored callback, which stays set afterwards.
		/// Other actions are ignored.
		/// </summary>
		void OnSocialViewStatusEventNameEntry(SocialViewStatusParams data)
		{
			if (data.Action == SocialViewAction.FailureNimbleSubmitData)
			{
				PersonaNameSelectorAttemptsForSuccess++;
			}
			else if (data.Action == SocialViewAction.Completed)
			{
				FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.UsernameInput, PersonaNameSelectorAttemptsForSuccess);
				if (PersonaNameSetSuccessAction != null)
				{
					PersonaNameSetSuccessAction();
				}
			}
		}

		/// <summary>
		/// The count is stored before the signal fires, so listeners calling GetPendingInvitesCount
		/// see the new value.
		/// </summary>
		void OnNumberOfInvitesChanged(int count)
		{
			NumberOfPendingInvites = count;
			OnPendingInviteSignal.Dispatch ();
		}

		/// <summary>
		/// The kill switch returns silently before the null check; only a missing interface is
		/// logged.
		/// </summary>
		public void SetPresenceStatus(string status)
		{
			if (IsKillSwitched())
			{
				return;
			}

			if (IxlaRiaInterface == null)
			{
				ChannelLogger.LogError(ChannelName, "SetPresenceStatus failed as IxlaRiaInterface is null.");
				return;
			}

			IxlaRiaInterface.PresenceSetPlayerCurrent (status);
		}

		/// <summary>
		/// Returns the StatusID of the player's current presence, with no kill-switch or null
		/// check.
		/// </summary>
		public string GetPresenceStatusKey()
		{
			return IxlaRiaInterface.PresenceGetPlayerCurrent ().StatusID;
		}

		public void PresenceAddCustomDefinition(UserPresence presence)
		{
			if (IxlaRiaInterface == null)
			{
				ChannelLogger.LogError(ChannelName, "PresenceAddCustomDefinition failed as IxlaRiaInterface is null.");
				return;
			}

			IxlaRiaInterface.PresenceAddCustomDefinition (presence);
		}

		/// <summary>
		/// The interface decides which of the two callbacks to run.
		/// </summary>
		public void DoNetworkConnectionGate(Action onConnected, Action onNotConnected)
		{
			IxlaRiaInterface.DoNetworkConnectionGate(onConnected, onNotConnected);
		}

		public void FetchFriendsAndInvites()
		{
			IxlaRiaInterface.FriendsStartDataFetch ();
		}

		public int GetNumberOfFriendsOnline()
		{
			return HeroesOnlineFriendCountObserver.GetNumberOfFriendsOnline ();
		}

		public void SetFriendsListVisibility(SocialViewLayerAction action)
		{
			if (IxlaRiaInterface != null)
			{
				IxlaRiaInterface.ViewSetVisibility (SocialViewLayer.FriendScreen, new SocialViewVisibilityParams (action));
			}
		}

		public List<string> GetFriendsPersonaIds()
		{
			return IxlaRiaInterface.FriendsGetPersonaIds ();
		}

		/// <summary>
		/// The telemetry feature records where the screen was opened from: true gives
		/// ReturningPlayer, false gives Default.
		/// </summary>
		public void ShowIdentitySettingsScreen(bool isComingFromReturningPlayerScreen = false)
		{
			TelemetrySocialFeature feature = isComingFromReturningPlayerScreen ? TelemetrySocialFeature.ReturningPlayer : TelemetrySocialFeature.Default;

			IxlaRiaInterface.ViewSetVisibility(SocialViewLayer.IdentitySettings, new SocialViewVisibilityParams(SocialViewLayerAction.Show, feature));
		}

		public void GoogleSignIn()
		{
			IxlaRiaInterface.GooglePlaySignIn();
		}

		public void GoogleSignOut()
		{
			IxlaRiaInterface.GooglePlaySignOut();
		}

		public void GoogleUnlockAchievement(string achievementId)
		{
			IxlaRiaInterface.GooglePlayUnlockAchievement (achievementId);
		}

		public void GoogleIncrementAchievement(string achievementId, int incrementValue)
		{
			IxlaRiaInterface.GooglePlayIncrementAchievement (achievementId, incrementValue);
		}

		public void GoogleShowAchievementsMenu()
		{
			IxlaRiaInterface.GooglePlayShowAchievementsMenu ();
		}

		/// <summary>
		/// Each non-null listener is subscribed on its own. Unsubscribing later requires passing
		/// the same delegate instances to RemoveGameCenterLoginListeners.
		/// </summary>
		public void AddGameCenterLoginListeners(Action gameCenterLoggedInListener, Action gameCenterLoginCancelListener)
		{
			if (IxlaRiaInterface != null)
			{
				if (gameCenterLoggedInListener != null)
				{
					IxlaRiaInterface.GameCenterLoginSuccededAction += gameCenterLoggedInListener;
				}

				if (gameCenterLoginCancelListener != null)
				{
					IxlaRiaInterface.GameCenterLoginCancelledAction += gameCenterLoginCancelListener;
				}
			}
		}

		public void RemoveGameCenterLoginListeners(Action gameCenterLoggedInListener, Action gameCenterLoginCancelListener)
		{
			if (IxlaRiaInterface != null)
			{
				if (gameCenterLoggedInListener != null)
				{
					IxlaRiaInterface.GameCenterLoginSuccededAction -= gameCenterLoggedInListener;
				}

				if (gameCenterLoginCancelListener != null)
				{
					IxlaRiaInterface.GameCenterLoginCancelledAction -= gameCenterLoginCancelListener;
				}
			}
		}

		/// <summary>
		/// Re-attaches the conflict listener before login starts, because OnHasIdentityConflict
		/// removes itself after the first conflict status change.
		/// </summary>
		public void StartGameCenterLoginFlow()
		{
            if (IxlaRiaInterface != null)
            {
                AddLoginStatusIdentityConflictListener();
                IxlaRiaInterface.GameCenterStartLogin();
            }
		}

        public void AddLoginStatusIdentityConflictListener()
        {
            AddIdentityConflictListener(OnHasIdentityConflict);
        }

        /// <summary>
        /// One-shot handler. It reports UserLoggedInNoConflictsFound only when there is no
        /// conflict, dispatches nothing here when there is one, and unsubscribes in both cases.
        /// </summary>
        void OnHasIdentityConflict(bool hasConflict)
        {
            if (!hasConflict)
            {
                SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.UserLoggedInNoConflictsFound);
            }

            RemoveIdentityConflictListener(OnHasIdentityConflict);
        }

        public void AddIdentityConflictListener(Action<bool> identityConflictListener)
        {
            IxlaRiaInterface.IdentityConflictStatusChangedAction += identityConflictListener;
        }

        public void RemoveIdentityConflictListener(Action<bool> identityConflictListener)
        {
            IxlaRiaInterface.IdentityConflictStatusChangedAction -= identityConflictListener;
        }

		/// <summary>
		/// Null listeners are ignored here and in the other Add/Remove pairs below; the non-null
		/// ones are subscribed directly to the interface.
		/// </summary>
		public void AddIdentityConflictScreenBlockingDialogDismissedListener(Action<bool> identityConflictScreenDismissedListener)
		{
			if (identityConflictScreenDismissedListener != null)
			{
				IxlaRiaInterface.IdentityConflictScreenBlockingDialogDismissedAction += identityConflictScreenDismissedListener;
			}
		}

		public void RemoveIdentityConflictScreenBlockingDialogDismissedListener(Action<bool> identityConflictScreenDismissedListener)
		{
			if (identityConflictScreenDismissedListener != null)
			{
				IxlaRiaInterface.IdentityConflictScreenBlockingDialogDismissedAction -= identityConflictScreenDismissedListener;
			}
		}

		public void AddAuthenticatorLoggedOutWhileResolvingConflictListener(Action unexpectedAuthLoggedOutListener)
		{
			if (unexpectedAuthLoggedOutListener != null)
			{
				IxlaRiaInterface.AuthenticatorLoggedOutWhenResolvingConflictAction += unexpectedAuthLoggedOutListener;
			}
		}

		public void RemoveAuthenticatorLoggedOutWhileResolvingConflictListener(Action unexpectedAuthLoggedOutListener)
		{
			if (unexpectedAuthLoggedOutListener != null)
			{
				IxlaRiaInterface.AuthenticatorLoggedOutWhenResolvingConflictAction -= unexpectedAuthLoggedOutListener;
			}
		}

		public void ShowGameCenterPersonaConflictScreen()
		{
			IxlaRiaInterface.GameCenterPersonaConflictRequestOrSomething ();
		}

		public void ForwardSecondaryAuthenticatorLoginCancelled(string authenticator)
		{
			IxlaRiaInterface.SecondaryAuthenticatorCancelLogin(authenticator);
		}

		/// <summary>
		/// Maps the three known statuses to login flow handlers; any other status is ignored.
		/// </summary>
		void OnSocialSecondaryAuthenticatorStatusEvent(SocialSecondaryAuthenticatorStatusParams eventParams)
		{
			switch(eventParams.Status)
			{
				case SocialSecondaryAuthenticatorStatusEvent.LoginStarted:
					OnStartedLoginToSecondaryAuthenticator(eventParams.Authenticator);
					break;
				case SocialSecondaryAuthenticatorStatusEvent.Success:
					OnLoginToSecondaryAuthenticatorSuccessful();
					break;
				case SocialSecondaryAuthenticatorStatusEvent.Fail:
					OnLoginToSecondaryAuthenticatorFailed();
					break;
			}
		}

		/// <summary>
		/// The authenticator name is dispatched before the LaunchedExternalAuthenticator status, so
		/// account selection listeners run first.
		/// </summary>
		void OnStartedLoginToSecondaryAuthenticator(string authenticatorType)
		{
			SocialAccountSelectionSignal.Dispatch(authenticatorType);
			SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.LaunchedExternalAuthenticator);
		}

		void OnLoginToSecondaryAuthenticatorFailed()
		{
			SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.ExternalAuthenticatorFailedOrClosed);
		}

		void OnLoginToSecondaryAuthenticatorSuccessful()
		{
			SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.UserLoggedInPotentialConflicts);
		}

		/// <summary>
		/// The reconciliation signal fires before the login status signal, in both this and the
		/// next handler.
		/// </summary>
		void OnConflictResolvedWithIdentityChange()
		{
			SocialIdentityReconciliationSignal.Dispatch(SocialIdentityReconciliationStatus.ConflictResolvedRestartNeeded);
			SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.ConflictResolvedRestartNeeded);
		}

		void OnConflictResolvedWithoutIdentityChange()
		{
			SocialIdentityReconciliationSignal.Dispatch(SocialIdentityReconciliationStatus.ConflictResolvedNoRestartNeeded);
			SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.ConflictResolvedNoRestartNeeded);
		}

        /// <summary>
        /// Only the Visible action is reported; every other action on the conflict resolver view is
        /// ignored.
        /// </summary>
        void OnSocialViewStatusEventIdentityConflictResolver(SocialViewStatusParams data)
        {
            switch (data.Action)
            {
                case SocialViewAction.Visible:
                    SocialLoginStatusChangedSignal.Dispatch(SocialLoginStatus.IdentityConflictResolutionScreenShown);
                    break;
            }
        }

		/// <summary>
		/// Notifies the interface first, then dispatches the same IdentityChangedSignal as
		/// OnPlayerChoseIdentity, without its online check or listener removal.
		/// </summary>
		public void PrepareForGameRestart()
		{
			IxlaRiaInterface.NotifySocialOnSoftRestart ();
			IdentityChangedSignal.Dispatch ();
		}

		/// <summary>
		/// Kill-switched builds log a warning and return. Otherwise the spawner is searched for
		/// under AntViewGameObject, and if none is found nothing happens.
		/// </summary>
		public void CheatShowMenu()
		{
			if (IsKillSwitched())
			{
				ChannelLogger.LogWarning(ChannelName, "Cheat Menu : Disabled due to kill switch or GATS.");
				return;
			}

			var CheatSpawner = AntViewGameObject.GetComponentInChildren<Carrot.CheatMenuSpawner>();
			if (CheatSpawner != null)
			{
				CheatSpawner.SpawnCheatMenu();
			}
		}

		/// <summary>
		/// This and the following queries forward directly to the interface without a null check.
		/// </summary>
		public bool IdentityHasConflicts()
		{
			return IxlaRiaInterface.IdentityHasConflicts();
		}

		public bool IsLoggedInToSecondaryAuthenticator()
		{
			return IxlaRiaInterface.IsLoggedInToSecondaryAuthenticator();
		}

		public bool IsAuthenticatedByGooglePlay()
		{
			return IxlaRiaInterface.IsAuthenticatedByGooglePlay();
		}

		public bool IsAuthenticatedByGameCenter()
		{
			return IxlaRiaInterface.IsAuthenticatedByGameCenter();
		}
	}
}
