using System;
using System.Collections.Generic;
using Carrot;
using UnityEngine;
using StringFormatter = BravoNor.Utilities.StringFormatter;
namespace IxlaRia
{
    /// <summary>
    /// The game's single entry point: it owns the context, forwards calls as signals or direct
    /// lookups, and raises C# events back to the game.
    /// </summary>
    public class IxlaRiaInterface : strange.extensions.context.impl.ContextView
    {
        #region Launch Config Variables
        /// <summary>
        /// When false, the game must call Launch itself after Awake; most calls below use
        /// interfaceContext and need Launch to have run.
        /// </summary>
        public bool AutoLaunch = true;
        public bool ShouldInitiateSocialComponentsAutomatically = false;
        public bool ShouldSetUserCoppaCompliantAutomatically = false;
        public bool PreventIdentityReconciliationScreenFromShowing = false;
        #endregion

        private IxlaRiaInterfaceContext interfaceContext;

        /// <summary>
        /// Gets the interface context.
        /// </summary>
        public IxlaRiaInterfaceContext InterfaceContext
        {
            get { return interfaceContext; }
        }

        #region Event declarations

        #region Event Actions

        /// <summary>
        /// NimbleInitializeInvokedAction event.
        /// </summary>
        public event Action NimbleInitializeInvokedAction;

        /// <summary>
        /// Nimbles initalize failed action event.
        /// </summary>
        public event Action NimbleInitializeFailedWithoutIdentityAction;

        /// <summary>
        /// view status event action.
        /// </summary>
        public event Action<SocialViewStatusParams> ViewStatusEventAction;

        /// <summary>
        /// challenge allow client override action.
        /// </summary>
        public event Action<Action> ChallengeAllowClientOverrideAction;

        /// <summary>
        /// challenge allow client opponent denial action.
        /// </summary>
        public event Action<FriendRecord, Action> ChallengeAllowClientOpponentDenialAction;

        /// <summary>
        /// client opponent denial reason.
        /// </summary>
        public event Action<FriendRecord, Action<string>> ChallengeGetClientOpponentDenialReasonAction;

        /// <summary>
        /// challenge ready for play action.
        /// </summary>
        public event Action<ChallengeState> ChallengeReadyForPlayAction;

        /// <summary>
        /// secondary authenticator status event action.
        /// </summary>
        public event Action<SocialSecondaryAuthenticatorStatusParams> SecondaryAuthenticatorStatusEventAction;

        /// <summary>
        /// conflict resolve with identity change action.
        /// </summary>
        public event Action ConflictResolveWithIdentityChangeAction;

        /// <summary>
        /// conflict resolve WITHOUT identity change action.
        /// </summary>
        public event Action ConflictResolveWithoutIdentityChangeAction;

        /// <summary>
        /// start fetch data for identity reconciliation action.
        /// </summary>
        public event Action<List<string>> StartFetchDataForIdentityReconciliationAction;

        /// <summary>
        /// trigger game soft restart.
        /// </summary>
        public event Action TriggerGameToSoftRestartAction;

        /// <summary>
        /// Save to Identity Reconciliation History action.
        /// </summary>
        public event Action<List<string>, string> SaveToIdentityReconciliationHistoryAction;

        /// <summary>
        /// Send ixlaria telemetry action.
        /// </summary>
        public event Action<string, Dictionary<string, string>> SendIxlaRiaTelemetryAction;

        /// <summary>
        /// Chats the unread message count changed action.
        /// </summary>
        public event Action<ChatLog> ChatUnreadMessageCountChangedAction;

	    /// <summary>
	    /// Invites count changed action.
	    /// </summary>
	    public event Action<int> InvitesCountChangedAction;

        /// <summary>
        /// Friends and Invites added to database action.
        /// </summary>
        public event Action FriendsAndInvitesAddedToDatabaseAction;

        /// <summary>
        /// Friend info cache changed action.
        /// </summary>
        public event Action<string, FriendCachedInformation> FriendInfoCacheChangedAction;

        /// <summary>
        /// Raised when the game center is logged in.
        /// </summary>
        public event Action GameCenterLoginSuccededAction;

        /// <summary>
        /// Raised when the game center login is cancelled.
        /// </summary>
        public event Action GameCenterLoginCancelledAction;

        /// <summary>
        /// Token to tell a conflict status has changed
        /// </summary>
        public event Action<bool> IdentityConflictStatusChangedAction;

        /// <summary>
        /// Event to indicate that the resolve conflict screen's blocking dialog has been dismissed, typically due to changing back to the account the user came in on.
        /// </summary>
        public event Action<bool> IdentityConflictScreenBlockingDialogDismissedAction;

        /// <summary>
        /// Event to indicate that the user changed accounts to EA Account, but then canceled. 
        /// GetOptionsParams() will have to be called again to check for what identities are available once the user goes back to the Conflict Resolve view.
        /// </summary>
        public event Action AuthenticatorLoggedOutWhenResolvingConflictAction;
        #endregion

        #region Event On methods
        /// <summary>
        /// Occurs when nimble initialize is invoked.
        /// </summary>
        public void NimbleInitializeInvoked()
        {

            // Every raise method checks for null first because an event with no subscribers is
            // null and invoking it would throw.
            if (NimbleInitializeInvokedAction != null)
            {
                NimbleInitializeInvokedAction();
            }
        }

        /// <summary>
        /// Ons the nimble initialize failed with out identity.
        /// </summary>
        public void OnNimbleInitializeFailedWithoutIdentity()
        {

            if (NimbleInitializeFailedWithoutIdentityAction != null)
            {
                NimbleInitializeFailedWithoutIdentityAction();
            }
        }

        /// <summary>
        /// Triggered when the clients view status is changed.
        /// </summary>
        public void SocialViewStatusEvent(SocialViewStatusParams status)
        {
            if (ViewStatusEventAction != null)
            {
                ViewStatusEventAction(status);
            }
        }

        /// <summary>
        /// Triggered when the client should allow/deny challenges.
        /// </summary>
        public void ChallengeAllowClientOverride(Action callBack)
        {
            if (ChallengeAllowClientOverrideAction != null)
            {
                // The callback is handed to subscribers only; with no subscriber it is never
                // invoked, so the caller must not wait on it.
                ChallengeAllowClientOverrideAction(callBack);
            }
        }

        /// <summary>
        /// Allows the client to deny opponent.
        /// </summary>
        /// <param name="record">Record.</param>
        /// <param name="callBack">Call back.</param>
        public void ChallengeAllowClientOpponentDenial(FriendRecord record, Action callBack)
        {
            if (ChallengeAllowClientOpponentDenialAction != null)
            {
                // Same rule as above: without a subscriber the callback is dropped.
                ChallengeAllowClientOpponentDenialAction(record, callBack);
            }
        }

        /// <summary>
        /// Challenges the get client opponent denial reason.
        /// </summary>
        /// <param name="record">Record.</param>
        /// <param name="callBack">Call back.</param>
        public void ChallengeGetClientOpponentDenialReason(FriendRecord record, Action<string> callBack)
        {
            if (ChallengeGetClientOpponentDenialReasonAction != null)
            {
                // Same rule as above: without a subscriber the reason callback never receives a
                // value.
                ChallengeGetClientOpponentDenialReasonAction(record, callBack);
            }
        }

        /// <summary>
        /// Occurs when Social Secondary Authenticator's status event.
        /// </summary>
        /// <param name="data">Data.</param>
        public void SecondaryAuthenticatorStatusEvent(SocialSecondaryAuthenticatorStatusParams data)
        {
            if (SecondaryAuthenticatorStatusEventAction != null)
            {
                SecondaryAuthenticatorStatusEventAction(data);
            }
        }

        /// <summary>
        /// Resolves the with identity change by triggering a soft restart by clearing all Nimble caches and running Nimble Initialize..
        /// </summary>
        public void ConflictResolveWithIdentityChange()
        {
            if (ConflictResolveWithIdentityChangeAction != null)
            {
                ConflictResolveWithIdentityChangeAction();
            }
        }

        /// <summary>
        /// Resolves the conflict without identity change by just using the existing caching already in place.
        /// </summary>
        public void ConflictResolveWithoutIdentityChange()
        {
            if (ConflictResolveWithoutIdentityChangeAction != null)
            {
                ConflictResolveWithoutIdentityChangeAction();
            }
        }

        /// <summary>
        /// Starts the fetch data for identity reconciliation.
        /// </summary>
        /// <param name="identityList">Identity list.</param>
        public void StartFetchDataForIdentityReconciliation(List<string> identityList)
        {
            if (StartFetchDataForIdentityReconciliationAction != null)
            {
                StartFetchDataForIdentityReconciliationAction(identityList);
            }
        }

        /// <summary>
        /// Triggers the game to soft restart.
        /// </summary>
        public void SocialTriggerGameToSoftRestart()
        {
            if (TriggerGameToSoftRestartAction != null)
            {
                TriggerGameToSoftRestartAction();
            }
        }

        /// <summary>
        /// Saves to identity reconciliation history.
        /// </summary>
        /// <param name="identityList">Identity list.</param>
        /// <param name="choice">Choice.</param>
        public void SaveToIdentityReconciliationHistory(List<string> identityList, string choice)
        {
            if (SaveToIdentityReconciliationHistoryAction != null)
            {
                SaveToIdentityReconciliationHistoryAction(identityList, choice);
            }
        }

        /// <summary>
        /// Sends the ixlaria telemetry.
        /// </summary>
        /// <param name="eventName">Name.</param>
        /// <param name="data">Data.</param>
        public void SendIxlaRiaTelemetry(string eventName, Dictionary<string, string> data)
        {
            if (SendIxlaRiaTelemetryAction != null)
            {
                SendIxlaRiaTelemetryAction(eventName, data);
            }
        }

        /// <summary>
        /// Occurs when chat unread message count changed.
        /// </summary>
        /// <param name="chatLog">Chat log.</param>
        public void OnChatUnreadMessageCountChanged(ChatLog chatLog)
        {
            if (ChatUnreadMessageCountChangedAction != null)
            {
                ChatUnreadMessageCountChangedAction(chatLog);
            }
        }

	    /// <summary>
	    /// Ons the number of invites changed.
	    /// </summary>
	    /// <param name="count">Count.</param>
	    public void OnNumberOfInvitesChanged(int count)
	    {
		    if (InvitesCountChangedAction != null)
		    {
			    InvitesCountChangedAction(count);
		    }
	    }

        /// <summary>
        /// Ons the successfully added friends and invites to database.
        /// </summary>
        public void OnSuccessfullyAddedFriendsAndInvitesToDatabase()
        {
            if (FriendsAndInvitesAddedToDatabaseAction != null)
            {
                FriendsAndInvitesAddedToDatabaseAction();
            }
        }

        /// <summary>
        /// Friends the info cache changed.
        /// </summary>
        /// <param name="personaId">Persona identifier.</param>
        /// <param name="cachedInformation">Cached information.</param>
        public void SocialFriendInfoCacheChanged(string personaId, FriendCachedInformation cachedInformation)
        {
            if(FriendInfoCacheChangedAction != null)
            {
                FriendInfoCacheChangedAction(personaId,cachedInformation);
            }
        }

        /// <summary>
        /// Ons the game center login succeded.
        /// </summary>
        public void OnGameCenterLoginSucceded()
        {
            if(GameCenterLoginSuccededAction != null)
            {
                GameCenterLoginSuccededAction();
            }
        }

        /// <summary>
        /// Raised when game center login cancelled.
        /// </summary>
        public void OnGameCenterLoginCancelled()
        {
            if(GameCenterLoginCancelledAction != null)
            {
                GameCenterLoginCancelledAction();
            }
        }

        /// <summary>
        /// Socials the identity conflict status changed.
        /// </summary>
        /// <param name="boolean">Is conflict.</param>
        public void SocialIdentityConflictStatusChanged(bool boolean)
        {
            if(IdentityConflictStatusChangedAction != null)
            {
                IdentityConflictStatusChangedAction(boolean);
            }
        }

        /// <summary>
        /// Raised when the resolve conflict screen's blocking dialog is dismissed; the flag is
        /// passed through unchanged.
        /// </summary>
        public void IdentityConflictScreenBlockingDialogDismissed(bool boolean)
        {
            if ( IdentityConflictScreenBlockingDialogDismissedAction != null )
            {
                IdentityConflictScreenBlockingDialogDismissedAction( boolean );
            }
        }

        /// <summary>
        /// Raised when the user moves to EA Account while resolving a conflict and then cancels.
        /// </summary>
        public void AuthenticatorLoggedOutWhenResolvingConflict()
        {
            if ( AuthenticatorLoggedOutWhenResolvingConflictAction != null )
            {
                AuthenticatorLoggedOutWhenResolvingConflictAction();
            }
        }

        /// <summary>
        ///  Occurs when challenge ready for play.
        /// </summary>
        /// <param name="state">Challenge state</param>
        public void ChallengeReadyForPlay(ChallengeState state)
        {
            if (ChallengeReadyForPlayAction != null)
            {
                ChallengeReadyForPlayAction(state);
            }
        }
		#endregion
        #endregion

        #region Config
        private void Awake()
        {
            // Kept across scene loads so the context and its subscribers survive scene changes.
            DontDestroyOnLoad(gameObject);
            // Config must be initialized before Launch, since launch commands read these values.
            Initialize();
            if (AutoLaunch)
            {
                Launch();
            }
        }

	    /// <summary>
	    /// Override to supply a derived context; it is called once per Launch.
	    /// </summary>
	    protected virtual IxlaRiaInterfaceContext CreateContext()
	    {
		    return new IxlaRiaInterfaceContext(this);
	    }

		/// <summary>
		/// Initialize ixlaria game with the config values set in the client.
		/// </summary>
		protected virtual void Initialize()
		{
			IxlaRiaConfig.Instance.Initialize();
            SetLaunchConfigValues();
		}

        /// <summary>
        /// Launch ixlaria.
        /// </summary>
        public void Launch()
        {
			// Calling Launch again builds a new context and replaces the one stored here.
			interfaceContext = CreateContext();
            context = interfaceContext;
            // SetInterface comes after Launch, so events the game dispatches while the start
            // commands run do not reach this interface.
            context.Launch();

            // This will allow the interface to accept events that the game might dispatch.
            interfaceContext.GetInstance<IxlaRiaClientDispatcher>().SetInterface(this);

        }

        /// <summary>
        /// Sets the launch config values.
        /// </summary>
        private void SetLaunchConfigValues()
        {
            // The inspector flags are written with overwrite on, so they replace any earlier value
            // for these keys.
            SetConfigValue(GeneralConfigKey.InitiateSocialComponentsAutomaticallyEnabled, ShouldInitiateSocialComponentsAutomatically);
            SetConfigValue(GeneralConfigKey.SetUserCoppaCompliantAutomaticallyEnabled, ShouldSetUserCoppaCompliantAutomatically);
            SetConfigValue(GeneralConfigKey.PreventIdentityReconciliationScreenFromShowing, PreventIdentityReconciliationScreenFromShowing);
        }

        /// <summary>
        /// Add config values to ixlaria - this is thread safe.
        /// </summary>
        /// <param name='configMap'>
        /// Config map.
        /// </param>
        /// <param name='overwriteExisting'>
        /// Overwrite existing.
        /// </param>
        public void AddConfigValues(IDictionary<string, object> configMap, bool overwriteExisting)
        {
            ((ICarrotConfig)IxlaRiaConfig.Instance).Set(configMap, overwriteExisting);
        }

        /// <summary>
        /// Sets a single configuration value to IxlaRia - this is thread safe.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public void SetConfigValue(string key, object value)
        {
            ((ICarrotConfig)IxlaRiaConfig.Instance).Set(key, value, true);
        }

        /// <summary>
        /// Convenience method for IxlaRiaInterface#setConfigValue(String,Object).
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        public void SetConfigValue(GeneralConfigKey key, object value)
        {
            IxlaRiaConfig.Instance.Set(key, value, true);
        }

        /// <summary>
        /// A way to override prefab paths with a custom one.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="path">Path.</param>
        public void SetPrefabPath(PrefabPathConfigKey key, string path)
        {
            IxlaRiaConfig.Instance.Set(key, path, true);
        }

        #endregion

        #region Nimble Services
        /// <summary>
        /// Clears challenge state. 
        /// </summary>
        public void ChallengeClearState()
        {
            interfaceContext.GetInstance<ChallengeManager>().ClearChallenge();
        }

        /// <summary>
        /// Starts the social service
        /// This method should be called after initializing Nimble successfully.
        /// </summary>
        public void SocialStartService(SocialStartConfig config)
        {
            interfaceContext.DispatchSignalWithValue<SocialStartSignal, SocialStartConfig>(config);
        }

        /// <summary>
        /// Notifies the social on soft restart - this is called after client called initialize on their own.
        /// </summary>
        public void NotifySocialOnSoftRestart()
        {
            interfaceContext.DispatchSignal<SocialSoftRestartStartedSignal>();
        }

        /// <summary>
        /// Gets the service status.
        /// </summary>
        /// <returns>The ixlaria service status, or null if the client has not started.</returns>
        public IxlaRiaServiceStatus GetServiceStatus()
        {
            // Null before the wrapper exists, so callers can check status safely before start.
            if (IxlaRiaWrapper.Instance == null)
            {
                return null;
            }
            return IxlaRiaWrapper.Instance.ServiceStatus;
        }
        #endregion

        #region Network Connection Gate
        /// <summary>
        /// This call will determine if the player does have a network connection.
        /// If the player has a connection then {@link ResponseHandler} will
        /// be called with <code>true</code>, otherwise the user will be alerted that
        /// they do not have a network connection and the {@link ResponseHandler}
        /// will be called with <code>false</code>.
        /// 
        /// <p/>
        /// This method only needs to be called once during the startup phase of the game.
        /// The socialImpl will continue execution with an interrupt if a network is not
        /// connected, once the network connection is restored then onConnected will be
        /// called.
        /// 
        /// Note: This method should only be called once - if you never need to update
        /// the caller about network connection status just pass null in.
        /// 
        /// </summary>
        /// <param name="onConnected">Used to let the caller know of network connection status. Can be null.</param>
        /// <param name="onNotConnected">Informs caller that they don't have network. </param>
        public void DoNetworkConnectionGate(Action onConnected, Action onNotConnected)
        {
            // Both actions travel in one response object; either may be null as the summary
            // allows.
            interfaceContext.DispatchSignalWithValue<SocialNetworkConnectionGateSignal, SocialNetworkConnectionGateResponse>(new SocialNetworkConnectionGateResponse()
            {
                NetworkConnectedAction = onConnected,
                NetworkNotConnectedAction = onNotConnected,
            });
        }
        #endregion

        #region Social UI
        /// <summary>
        /// makes sure all modal views are hidden.
        /// </summary>
        public void ViewCloseAllScreens()
        {
            interfaceContext.GetInstance<IScreenLoader>().CloseAllScreenViews();
        }

        /// <summary>
        /// Determines if a view with priority LOW or higher are showing.
        /// </summary>
        public bool ViewHasAnyOpen()
        {
            // Answers from the screen loader directly, with no signal round trip.
            return interfaceContext.GetInstance<IScreenLoader>().AreScreenViewsOpen();
        }

        /// <summary>
        /// Sets the visibility to all views in the specified view layer.
        /// </summary>
        /// <param name="layer">Layer.</param>
        /// <param name="viewParams">View parameters.</param>
        public void ViewSetVisibility(SocialViewLayer layer, SocialViewVisibilityParams viewParams)
        {
            interfaceContext.DispatchSignalWithValues<SocialViewsSetVisibilitySignal, SocialViewLayer, SocialViewVisibilityParams>(layer, viewParams);
        }

        /// <summary>
        /// Sets the localizer.
        /// </summary>
        /// <param name="localizer">Localizer.</param>
        public void ViewSetLocalizer(ISocialLocalizer localizer)
        {
            interfaceContext.DispatchSignalWithValue<SetupLocalizerSignal, ISocialLocalizer>(localizer);
        }

        /// <summary>
        /// Sets the resource loaders.
        /// </summary>
        /// <param name="loader">Loader.</param>
        public void ViewSetResourceLoader(ISocialResourceLoader loader)
        {
            interfaceContext.DispatchSignalWithValue<SetupResourceLoaderSignal, ISocialResourceLoader>(loader);
        }

        /// <summary>
        /// Gets all the game objects that are currently open within the Social Framework Canvas.
        /// This can be used to reset the UI to the way it was before Nimble came in and started messing with UI scaling.
        /// </summary>
        public List<GameObject> ViewGetAllGameObjects()
        {
            return interfaceContext.GetInstance<IScreenLoader>().GetScreenGameObjects();
        }
            
        /// <summary>
        /// Force Load a view defined in the Clients ScreenViews file by its Enum or simple Name.
        /// This method force loads the view and puts it into the IxlaRia Canvases.
        /// Use this method if the view does not hide when Nimble pauses the App like the FriendsView.
        /// </summary>
        /// <param name="path">path defined in the EaScreenViews enum</param>
        public T ViewForceLoad<T>(string path) where T : strange.extensions.mediation.impl.View
        {
            return interfaceContext.GetInstance<IScreenLoader>().LoadView<T>(path, null);
        }

        #endregion

        #region User COPPA
        /// <summary>
        /// Only to be used for cheats.
        /// Forces the setting of COPPA Compliance.
        /// NOTE: Any data that was set when you said the user was coppa compliant will not be updated e.g. age based privacy
        /// This method WAS designed for the scenario in which you just wanted the connect flow to show up for a COPPA user.
        /// isCoppaCompliant
        /// </summary>
        public void UserCoppaCompliantForceSet(bool forceCompliance)
        {
            // Writes a static flag only; nothing is dispatched and earlier COPPA-derived data is
            // left as it was.
            IxlaRiaUser.StaticIsCoppaCompliant = forceCompliance;
        }

        /// <summary>
        /// Users the coppa age changed.
        /// </summary>
        public void UserCoppaAgeChanged()
        {
            interfaceContext.DispatchSignal<SocialGamePlayerAgeChangedSignal>();
        }
        #endregion


        #region Persona and Identity

        /// <summary>
        /// Determines if the player is authenticated or not
        /// </summary>
        /// <returns><c>true</c> if this instance is persona available; otherwise, <c>false</c>.</returns>
        public bool IsPersonaAvailable()
        {
            // Unlike GetServiceStatus, this does not check for a missing wrapper instance, so
            // calling it before start can throw.
            return IxlaRiaWrapper.Instance.IsPersonaAvailable();
        }

        /// <summary>
        /// Determines if the player has provided a valid persona name.
        /// </summary>
        /// <returns><c>true</c> if this instance has persona name been set; otherwise, <c>false</c>.</returns>
        public bool HasPersonaNameBeenSet()
        {
            return IxlaRiaWrapper.Instance.HasPersonaNameBeenSetByUser();
        }

        /// <summary>
        /// Gets the the currently displayed persona name.
        /// </summary>
        /// <returns>The persona name.</returns>
        public string GetPersonaName()
        {
            IxlaRiaUser user = interfaceContext.InjectionBinder.GetInstance<IxlaRiaUser>();
            return user.DisplayName;
        }

        /// <summary>
        /// Gets the persona identifier for the current User.
        /// </summary>
        public string GetPersonaID()
        {
            return IxlaRiaWrapper.Instance.GetPersonaId();
        }

        /// <summary>
        /// Gets the image for a persona ID given.
        /// </summary>
        /// <returns>The image for persona ID.</returns>
        /// <param name="personaID">Persona ID.</param>
        public Sprite GetImageForPersonaID(string personaID)
        {
            return IxlaRiaWrapper.Instance.GetImageForPersonaID(personaID);
        }

        /// <summary>
        /// Determines whether <c>true</c> this instance has conflicts.
        /// If all Authenticators have the same ID, this will return <c>false</c>.
        /// </summary>
        public bool IdentityHasConflicts()
        {
            // With no wrapper there is nothing to compare, so no conflicts are reported.
            if( IxlaRiaWrapper.Instance == null)
            {
                return false;
            }

            return IxlaRiaWrapper.Instance.HasConflictedIds;
        }

        /// <summary>
        /// Sets if we are allowed to show the Reconciliation Screen on DemandChange due to a generic LoginToEA call or not
        /// </summary>
        public void IdentityReconciliationScreenSetAllowed(bool allowed)
        {
            interfaceContext.DispatchSignalWithValue<IdentitySetReconciliationScreenAllowedSignal, bool>(allowed);
        }

        /// <summary>
        /// Enables offline identity flow a.k.a It acts like we get no start conflict and just proceeds using what must be offline caches.
        /// </summary>
        public void IdentityStartOffline()
        {
            interfaceContext.DispatchSignal<SocialStartIdentityFlowOfflineSignal>();
        }

        /// <summary>
        /// Adds a Reconciliation Entry to the Persistent Database as an Irreversible Victory
        /// The identityChoices should contain the unique Persona IDs of the identities the players sees prior to the player selecting one to Play On
        /// </summary>
        public void IdentityReconciliationHistoryAddEntry(List<string> identityChoices, string identityChosen)
        {
            interfaceContext.DispatchSignalWithValues<OnIdentityReconciliationHistoryFetchedSignal, List<string>, string>
            (
                identityChoices,
                identityChosen
            );
        }

        /// <summary>
        /// Identities the reconciliation updated with appended game data.
        /// </summary>
        public void IdentityReconciliationUpdatedWithAppendedGameData(IdentityData[] data)
        {
            interfaceContext.DispatchSignalWithValue<OnCompleteFetchDataForIdentityReconciliationSignal, IdentityData[]>(data);
        }
        #endregion

        #region Friends

        /// <summary>
        /// Gets the friends.
        /// </summary>
        /// <returns>The friends.</returns>
        private List<FriendRecord> GetFriends()
        {
            FriendsDatabase database = interfaceContext.InjectionBinder.GetInstance<FriendsDatabase>();
            return database.FriendRecords;
        }

        /// <summary>
        /// Gets the PersonaIds for each of the persona ID's in the database. 
        /// </summary>
        public List<string> FriendsGetPersonaIds()
        {
            List<string> friends = new List<string>();
            List<FriendRecord> friendRecords = GetFriends();
            // Null records and records without a persona id are skipped, so the result may be
            // shorter than the database list.
            foreach (FriendRecord friendRecord in friendRecords)
            {
                if (friendRecord != null && !string.IsNullOrEmpty(friendRecord.PersonaId))
                {
                    friends.Add(friendRecord.PersonaId);
                }
            }
            return friends;
        }

        /// <summary>
        /// Initiates a fetch friends and invites list
        /// A Telemetry event is logged on completion...
        /// </summary>
        public void FriendsStartDataFetch()
        {
            interfaceContext.DispatchSignalWithValue<FetchSocialDataSignal, FetchSocialDataType>(FetchSocialDataType.FRIENDS);
        }

        /// <summary>
        /// Saves off a friends info Telemetry blob
        /// </summary>
        public void FriendsSetInfoCache(Dictionary<string, FriendCachedInformation> data)
        {
            interfaceContext.DispatchSignalWithValue<OnFriendsCachedInformationFetchedSignal, Dictionary<string, FriendCachedInformation>>(data);
        }

        #endregion

        #region Chat
        /// <summary>
        /// Chats the get unread message count.
        /// </summary>
        public int ChatGetUnreadMessageCount()
        {
            ChatLogDatabase chatDB = IxlaRiaWrapper.Instance.GetChatDatabase();
            // A missing chat database counts as zero unread messages.
            if (chatDB != null)
            {
                return chatDB.GetUnreadMessageCount();
            }
            return 0;
        }

        #endregion

        #region Secondary Authenticator

        /// <summary>
        /// Dispaches a signal to cancel IxlaRia login flow using Secondary Authenticator.
        /// </summary>
        /// <param name="authenticator">Authenticator.</param>
        public void SecondaryAuthenticatorCancelLogin(string authenticator)
        {
            interfaceContext.DispatchSignalWithValue<LoginToSecondaryAuthenticatorFailedSignal, String>(authenticator);
        }

        /// <summary>
        /// Determines if logged in to secondary authenticator.
        /// </summary>
        public bool IsLoggedInToSecondaryAuthenticator()
        {
            // More than one logged-in authenticator is taken as a secondary one; for example two
            // authenticators give true and one gives false.
            return IxlaRiaWrapper.Instance.NimbleNexus.GetLoggedInAuthenticators().Count > 1;
        }

        /// <summary>
        /// Determines if the user is authenticated by Game Center
        /// </summary>
        public bool IsAuthenticatedByGameCenter()
        {
            return IxlaRiaWrapper.Instance.IsAuthenticatedByGameCenter();
        }

        /// <summary>
        /// Determines if the user is authenticated by Google Play
        /// </summary>
        public bool IsAuthenticatedByGooglePlay()
        {
            return IxlaRiaWrapper.Instance.IsAuthenticatedByGooglePlay();
        }
        #endregion

        #region Presence
        /// <summary>
        /// Add A Custom Status Definition to Nimble for use in Broadcasting and Evaluate.
        /// </summary>
        /// <param name="presence">Presence.</param>
        public void PresenceAddCustomDefinition(UserPresence presence)
        {
            IxlaRiaWrapper.Instance.PresenceAddCustomDefinition(presence);
        }

        /// <summary>
        /// Gets the current status of the player.
        /// </summary>
        public UserPresence PresenceGetPlayerCurrent()
        {
            // Reads the stored presence directly; a change made through PresenceSetPlayerCurrent
            // shows here only after that signal's command has updated it.
            return IxlaRiaWrapper.Instance.IxlaRiaUser.PlayerPresence;
        }

        /// <summary>
        /// Sets the player current status.
        /// </summary>
        /// <param name="status">Status.</param>
        public void PresenceSetPlayerCurrent(string status)
        {
            interfaceContext.DispatchSignalWithValue<PresenceBroadcastSignal, String>(status);
        }

        /// <summary>
        /// Sets the custom metadata which can encapsulate a variety of information.
        /// </summary>
        /// <param name="metadata">Metadata.</param>
        /// <example>{"list":[{"x":1,"y":2},{"x":5,"y":8},{"x":13,"y":21}]}</example>
        public void PresenceSetCustomMetadata(string metadata)
        {
            interfaceContext.DispatchSignalWithValue<SocialPresenceSetCustomMetadataSignal, string>(metadata);
        }
        #endregion


        #region Google Play
        /// <summary>
        /// Starts a Google Play sign in activity.
        /// </summary>
        public void GooglePlaySignIn()
        {
            interfaceContext.DispatchSignal<GoogleSignInSignal>();
        }

        /// <summary>
        /// Signs the user out of Google Play.
        /// </summary>
        public void GooglePlaySignOut()
        {
            interfaceContext.DispatchSignal<GoogleSignOutSignal>();
        }

        /// <summary>
        /// Unlocks the achievement with the specified achievement id.
        /// </summary>
        /// <param name="achievementId">Achievement identifier.</param>
        public void GooglePlayUnlockAchievement(string achievementId)
        {
            interfaceContext.DispatchSignalWithValue<GoogleUnlockAchievementSignal, string>(achievementId);
        }

        /// <summary>
        /// Increments the achievement with the specified achievement id by the increment value specified.
        /// </summary>
        /// <param name="achievementId">Achievement identifier.</param>
        /// <param name="incrementValue">Number of steps to unlock the achievement.</param>
        public void GooglePlayIncrementAchievement(string achievementId, int incrementValue)
        {
            interfaceContext.DispatchSignalWithValues<GoogleIncrementAchievementSignal, string, int>(achievementId, incrementValue);
        }

        /// <summary>
        /// Shows the achievements menu provided by Google Play Services.
        /// </summary>
        public void GooglePlayShowAchievementsMenu()
        {
            interfaceContext.DispatchSignal<GoogleShowAchievementsScreenSignal>();
        }
        #endregion

        #region Game Center

        /// <summary>
        /// Starts a game center login if one isn't already in progress.
        /// </summary>
        public void GameCenterStartLogin()
        {
            interfaceContext.DispatchSignal<LoginToGameCenterSignal>();
        }

        /// <summary>
        /// Informs if IxlaRia should show conflicting identity requests.
        /// </summary>
        public void GameCenterPersonaConflictRequestOrSomething()
        {
            interfaceContext.DispatchSignal<IdentityPersonaReconcileConflictDueToGameCenterSignal>();
        }
        #endregion

    }
}
