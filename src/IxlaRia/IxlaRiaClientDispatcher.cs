/*
 * Connects one IxlaRiaInterface to twenty-one injected signals. Injection first fills the signal
 * properties, then SetInterface stores the target and SetupListeners adds one listener per signal,
 * each a method group on the interface whose parameters must match that signal's payload. After
 * that, any Dispatch on one of these signal instances calls the matching interface handler. Some
 * payloads include Action or Action<string> callbacks, which the handler receives along with the
 * other arguments.
 */
using Carrot;
using UnityEngine;

namespace IxlaRia
{
    /// <summary>
    /// Forwards injected social signals to the handlers of one IxlaRiaInterface.
    /// </summary>
    public class IxlaRiaClientDispatcher
    {
        /// <summary>
        /// Target for every listener; it stays null until SetInterface runs, and SetupListeners
        /// dereferences it for each binding.
        /// </summary>
        private IxlaRiaInterface eventInterface;

        /// <summary>
        /// Outside code can only set each signal property below; the injector writes it and only
        /// this class reads it. All 21 must be injected before SetInterface runs, or SetupListeners
        /// fails on a null signal.
        /// </summary>
        [Inject]
        public OnNimbleInitializeInvokedSignal OnNimbleInitializeInvokedSignal { private get; set; }

        [Inject]
        public OnNimbleInitializeFailedWithoutIdentitySignal OnNimbleInitializeFailedWithoutIdentitySignal
        {
            private get;
            set;
        }

        [Inject]
        public SocialViewStatusEventSignal SocialViewStatusEventSignal { private get; set; }

        /// <summary>
        /// Payload is a single parameterless Action that the handler receives as a callback.
        /// </summary>
        [Inject]
        public SocialChallengeAllowClientOverrideSignal SocialChallengeAllowClientOverrideSignal { private get; set; }

        /// <summary>
        /// Payload is a FriendRecord plus a parameterless Action callback.
        /// </summary>
        [Inject]
        public SocialChallengeAllowClientOpponentDenialSignal SocialChallengeAllowClientOpponentDenialSignal
        {
            private get;
            set;
        }

        /// <summary>
        /// Payload is a FriendRecord and an Action&lt;string&gt;; listeners return nothing, so a
        /// string answer can only come back through that callback.
        /// </summary>
        [Inject]
        public SocialChallengeGetClientOpponentDenialReasonSignal SocialChallengeGetClientOpponentDenialReasonSignal
        {
            private get;
            set;
        }

        /// <summary>
        /// Payload is a SocialSecondaryAuthenticatorStatusParams pairing an authenticator name with
        /// its status event.
        /// </summary>
        [Inject]
        public SocialSecondaryAuthenticatorStatusEventSignal SocialSecondaryAuthenticatorStatusEventSignal
        {
            private get;
            set;
        }

        /// <summary>
        /// SecondaryAuthenticatorBinder binds both conflict signals as singletons, so these are the
        /// same instances every other injection of those types receives.
        /// </summary>
        [Inject]
        public ConflictResolveWithIdentityChangeSignal ConflictResolveWithIdentityChangeSignal { private get; set; }

        [Inject]
        public ConflictResolveWithoutIdentityChangeSignal ConflictResolveWithoutIdentityChangeSignal { private get; set; }

        [Inject]
        public StartFetchDataForIdentityReconciliationSignal StartFetchDataForIdentityReconciliationSignal
        {
            private get;
            set;
        }

        [Inject]
        public SocialTriggerGameToSoftRestartSignal SocialTriggerGameToSoftRestartSignal { private get; set; }

        /// <summary>
        /// Payload is a List&lt;string&gt; and a string, the same shape as
        /// OnIdentityReconciliationHistoryFetchedSignal.
        /// </summary>
        [Inject]
        public SaveToIdentityReconciliationHistorySignal SaveToIdentityReconciliationHistorySignal
        {
            private get;
            set;
        }

        /// <summary>
        /// Payload is a string and a Dictionary&lt;string, string&gt;; IxlaRiaTelemetryBinders
        /// binds this signal as a singleton.
        /// </summary>
        [Inject]
        public SendIxlaRiaTelemetrySignal SendIxlaRiaTelemetrySignal { private get; set; }
        [Inject]
        public OnChatUnreadMessageCountChangedSignal OnChatUnreadMessageCountChangedSignal { private get; set; }
        [Inject]
        public OnNumberOfInvitesChangedSignal OnNumberOfInvitesChangedSignal { private get; set; }
        [Inject]
        public OnSuccessfullyAddedFriendsAndInvitesToDatabaseSignal OnSuccessfullyAddedFriendsAndInvitesToDatabaseSignal { private get; set; }

        /// <summary>
        /// Payload is a string and a FriendCachedInformation.
        /// </summary>
        [Inject]
        public SocialFriendInfoCacheChangedSignal SocialFriendInfoCacheChangedSignal { private get; set; }

        /// <summary>
        /// Payload is a single bool.
        /// </summary>
        [Inject]
        public SocialIdentityConflictStatusChangedSignal SocialIdentityConflictStatusChangedSignal { private get; set; }
        [Inject]
        public IdentityConflictScreenBlockingDialogDismissedSignal IdentityConflictScreenBlockingDialogDismissedSignal { private get; set; }
        [Inject]
        public AuthenticatorLoggedOutWhenResolvingConflictSignal AuthenticatorLoggedOutWhenResolvingConflictSignal { private get; set; }

        [Inject]
        public ChallengeReadyForPlaySignal ChallengeReadyForPlaySignal { private get; set; }
        

        /// <summary>
        /// Stores the target and wires the listeners immediately, so call it only after injection
        /// is complete. A second call adds the new target's handlers without removing the earlier
        /// ones.
        /// </summary>
        public void SetInterface(IxlaRiaInterface eventInterface)
        {
            this.eventInterface = eventInterface;
            SetupListeners();
        }

        /// <summary>
        /// Adds one listener per injected signal; the handler signatures must match the payload
        /// types or this will not compile. Nothing in this class removes these listeners.
        /// </summary>
        public void SetupListeners()
        {
            OnNimbleInitializeInvokedSignal.AddListener(eventInterface.NimbleInitializeInvoked);
            OnNimbleInitializeFailedWithoutIdentitySignal.AddListener(eventInterface.OnNimbleInitializeFailedWithoutIdentity);
            SocialViewStatusEventSignal.AddListener(eventInterface.SocialViewStatusEvent);
            SocialChallengeAllowClientOverrideSignal.AddListener(eventInterface.ChallengeAllowClientOverride);
            SocialChallengeAllowClientOpponentDenialSignal.AddListener(eventInterface.ChallengeAllowClientOpponentDenial);
            SocialChallengeGetClientOpponentDenialReasonSignal.AddListener(eventInterface.ChallengeGetClientOpponentDenialReason);
            SocialSecondaryAuthenticatorStatusEventSignal.AddListener(eventInterface.SecondaryAuthenticatorStatusEvent);

            // The two conflict outcomes each get their own handler, and neither signal carries
            // data.
            ConflictResolveWithIdentityChangeSignal.AddListener(eventInterface.ConflictResolveWithIdentityChange);
            ConflictResolveWithoutIdentityChangeSignal.AddListener(eventInterface.ConflictResolveWithoutIdentityChange);

            StartFetchDataForIdentityReconciliationSignal.AddListener(eventInterface.StartFetchDataForIdentityReconciliation);
            SocialTriggerGameToSoftRestartSignal.AddListener(eventInterface.SocialTriggerGameToSoftRestart);
            SaveToIdentityReconciliationHistorySignal.AddListener(eventInterface.SaveToIdentityReconciliationHistory);
            // The telemetry string and dictionary reach the interface handler unchanged.
            SendIxlaRiaTelemetrySignal.AddListener(eventInterface.SendIxlaRiaTelemetry);
            OnChatUnreadMessageCountChangedSignal.AddListener(eventInterface.OnChatUnreadMessageCountChanged);
            OnNumberOfInvitesChangedSignal.AddListener(eventInterface.OnNumberOfInvitesChanged);
            OnSuccessfullyAddedFriendsAndInvitesToDatabaseSignal.AddListener
                (eventInterface.OnSuccessfullyAddedFriendsAndInvitesToDatabase);
            SocialFriendInfoCacheChangedSignal.AddListener(eventInterface.SocialFriendInfoCacheChanged);
            SocialIdentityConflictStatusChangedSignal.AddListener(eventInterface.SocialIdentityConflictStatusChanged);
            IdentityConflictScreenBlockingDialogDismissedSignal.AddListener
                (eventInterface.IdentityConflictScreenBlockingDialogDismissed);
            AuthenticatorLoggedOutWhenResolvingConflictSignal.AddListener
                (eventInterface.AuthenticatorLoggedOutWhenResolvingConflict);
            ChallengeReadyForPlaySignal.AddListener(eventInterface.ChallengeReadyForPlay);
        }
    }
}
