/*
 * Gathers the social layer behind one contract. It covers offline and kill-switch checks, startup
 * with two callbacks, persona display names, friends, invites, chat counts and presence. It also
 * covers a network gate, age entry, identity settings and conflict screens, platform sign-in and
 * achievements, and cheats. Login and identity-conflict outcomes reach callers through delegates
 * registered by Add methods. Each Add method has a Remove counterpart with the same parameters, so
 * callers keep the delegate instance to pass back.
 */
using System.Collections.Generic;
using IxlaRia;
using BravoNor.PVP;
using strange.extensions.signal.impl;
using UnityEngine;
using System;

namespace BravoNor.Social
{
    public interface SocialService
    {
        /// <summary>
        /// Listeners get the new count of online friends as the signal's int payload.
        /// </summary>
        Signal<int> OnOnlineFriendsCountChangedSignal { get; }
        bool IsOffline();
        bool IsKillSwitched();
        /// <summary>
        /// Takes one callback for when initialization is invoked and another for when it fails
        /// without an identity.
        /// </summary>
        void Start( Action onNimbleInitializeInvoked, Action onNimbleInitializeFailedWithoutIdentity );
        void InitiateSocialComponents();
        void TriggerStandaloneInitiateIdentityComponent();
        void SetAllowIdentityReconciliationScreen( bool val );
        bool IsUserPersonaDisplayNameSet();
        string GetUserPersonaDisplayName();
        void ShowPersonaNameSelector( Action personaNameSetSuccessAction );
        int GetPendingInvitesCount();
        /// <summary>
        /// Takes separate callbacks for the connected case and the not-connected case, leaving the
        /// branch to the caller.
        /// </summary>
        void DoNetworkConnectionGate( Action onConnected, Action onNotConnected );
        void CoppaAgeEntered();
        /// <summary>
        /// Takes the age as an argument, unlike CoppaAgeEntered, which takes none.
        /// </summary>
        void CoppaAgeEnteredForEditor(int age);
        void FetchFriendsAndInvites();
        int GetNumberOfFriendsOnline();
        void SetFriendsListVisibility( SocialViewLayerAction action );
        /// <summary>
        /// The parameter defaults to false, so calls that omit it pass false.
        /// </summary>
        void ShowIdentitySettingsScreen(bool isComingFromReturningPlayerScreen = false);
        void ShowIdentityReconciliationScreen();
        bool HandleAndroidBackButton();
        void AddLoginStatusIdentityConflictListener();
        bool IdentityHasConflicts();
        void CloseAllSocialScreenViews();
        bool AreSocialScreenViewsOpen();
        void SetSocialNetworkBlockingPopup( ISocialNetworkBlockingPopup popup );
        ISocialNetworkBlockingPopup GetSocialNetworkBlockingPopup();
        void GoogleSignIn();
        void GoogleSignOut();
        void GoogleShowAchievementsMenu();
        void GoogleUnlockAchievement( string achievementId );
        void GoogleIncrementAchievement( string achievementId, int incrementValue );

        bool IsAuthenticatedByGooglePlay();
        // Game Center
        void StartGameCenterLoginFlow();
        /// <summary>
        /// Takes one callback for a finished login and one for a cancelled login; pass the same two
        /// to RemoveGameCenterLoginListeners.
        /// </summary>
        void AddGameCenterLoginListeners( 
            Action gameCenterLoggedInListener, 
            Action gameCenterLoginCancelListener );
        void RemoveGameCenterLoginListeners( 
            Action gameCenterLoggedInListener, 
            Action gameCenterLoginCancelListener );

        /// <summary>
        /// These listeners take a bool, while the authenticator logged-out listeners below take no
        /// arguments.
        /// </summary>
        void AddIdentityConflictListener( Action<bool> identityConflictListener );
        void RemoveIdentityConflictListener( Action<bool> identityConflictListener );
        void AddIdentityConflictScreenBlockingDialogDismissedListener( Action<bool> identityConflictScreenDismissedListener );
        void RemoveIdentityConflictScreenBlockingDialogDismissedListener( Action<bool> identityConflictScreenDismissedListener );
        void AddAuthenticatorLoggedOutWhileResolvingConflictListener( Action unexpectedAuthLoggedOutListener );
        void RemoveAuthenticatorLoggedOutWhileResolvingConflictListener( Action unexpectedAuthLoggedOutListener );
        void ShowGameCenterPersonaConflictScreen();

        bool IsAuthenticatedByGameCenter();
        
        void ForwardSecondaryAuthenticatorLoginCancelled( string authenticator );

        // For handling the effect of the "signal window" when signals might be skipped after downloading conflict data
        bool HasConflictedPersonaUserDataFromGameServer { get; }

        // NimbleSDK Cheats
        void CheatShowMenu();
        List<string> GetConflictedPersonaIDs();
        List<string> GetFriendsPersonaIds();
        int GetChatUnreadMessageCount();
        bool GetFriendsAndInvitesFetchedFlag();
        void Cheat_StartFetchDataForIdentityReconciliationSignal( List<string> personaIDs );
        /// <summary>
        /// Sets the presence status as a plain string, while PresenceAddCustomDefinition takes a
        /// UserPresence object.
        /// </summary>
        void SetPresenceStatus( string status );
        string GetPresenceStatusKey();
        void PresenceAddCustomDefinition( UserPresence presence );
        
        void NotifyAboutIdentityReconciliationHistory();
        void NotifyAboutFriendsInformationCache();
        void PrepareForGameRestart();

        /// <summary>
        /// Returns a Unity Sprite looked up by persona id.
        /// </summary>
        Sprite GetFacebookPicGivenPersonaID( string personaID );
    }
}
