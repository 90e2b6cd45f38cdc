/*
 * The HUD chat icon. Its badge counts unread chat messages plus pending invites, it shows how many
 * friends are online, and a tap opens the friends screen. The view shows the badge either through
 * an animator or, without one, by toggling a holder object. The mediator listens to the chat,
 * invite and friend-count signals and refreshes on registration and on every enable. Taps pass
 * through the service's network gate. Opening the friends screen first fetches friends and invites
 * if that has not happened yet. Otherwise it toggles the list, asking for a persona name first
 * when none is set.
 */
using BravoNor.PC;
using UnityEngine;
using TMPro;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Social
{
    public class ChatHudIconView : View
    {
        public TextMeshProUGUI IncomingMessageCounter;
        public TextMeshProUGUI OnlineFriendsCountText;
        public Animator ChatIconAnimator;
        public GameObject IncomingMessageHolderRoot;
        /// <summary>
        /// Trigger fired on the animator for each new incoming message.
        /// </summary>
        public string ReceivedIncomingMessageAnimTrigger;
        /// <summary>
        /// Animator bool set to true while the badge count is above zero.
        /// </summary>
        public string HasIncomingMessagesAnimParameter;
        private bool InteractionDisabled;

        /// <summary>
        /// NonSerialized keeps Unity from serializing the signal, so each instance uses the one
        /// created in its initializer.
        /// </summary>
        [System.NonSerialized]
        public Signal OnTappedSignal = new Signal();

        /// <summary>
        /// While interaction is disabled, taps are dropped without dispatching.
        /// </summary>
        public void OnTapped()
        {
            if (!InteractionDisabled)
            {
                OnTappedSignal.Dispatch();
            }
        }

        /// <summary>
        /// The text always shows the number, even 0. Visibility comes from the animator bool when
        /// there is an animator, otherwise from activating the holder root. For example, 3 gives
        /// "3" and shown, and 0 gives "0" and hidden. Without an animator,
        /// IncomingMessageHolderRoot must be assigned.
        /// </summary>
        public void UpdateBadgeCount(int badgeCount)
        {
            if (IncomingMessageCounter != null)
            {
                IncomingMessageCounter.text = badgeCount.ToString();
            }

            bool hasIncomingMessage = badgeCount > 0;
            if (ChatIconAnimator != null)
            {
                ChatIconAnimator.SetBool(HasIncomingMessagesAnimParameter, hasIncomingMessage);
            }
            else
            {
                IncomingMessageHolderRoot.SetActive(hasIncomingMessage);
            }
        }

        public void ReceivedIncomingMessage()
        {
            // There's a divided ownership model over the counter badge, because this view exists in multiple screens.
            // This method alerts this specific instance of ChatView to play the animation it is responsible for.
            if (ChatIconAnimator != null)
            {
                // Without an animator no animation plays; UpdateBadgeCount still sets the count.
                ChatIconAnimator.SetTrigger(ReceivedIncomingMessageAnimTrigger);
            }
        }

        public void SetInteractionDisabled(bool disabled)
        {
            InteractionDisabled = disabled;
        }

        public void SetOnlineFriendsCount(int numFriends)
        {
            if (OnlineFriendsCountText != null)
            {
                OnlineFriendsCountText.text = numFriends.ToString();
            }
        }
    }

    public class ChatHudIconViewMediator : Mediator
    {
        [Inject]
        public ChatHudIconView View { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        [Inject]
        public OnChatMessageSignal OnChatMessageSignal { private get; set; }

        [Inject]
        public OnPendingInviteSignal OnPendingInviteSignal { private get; set; }

        [Inject]
        public TryDisplayFriendsScreenSignal TryDisplayFriendsScreenSignal { private get; set; }

        [Inject]
        public DropStickiedCardSignal DropStickiedCardSignal { private get; set; }

        /// <summary>
        /// Static, so it is shared by every mediator instance. The first
        /// TryDisplayFriendsScreenSignal raises it from 0 to 1 and runs. Every later dispatch finds
        /// 1 and returns for as long as the static value lives.
        /// </summary>
        private static int NumberOfTimesSocialDataFetchedInASession;

        public override void OnRegister()
        {
            base.OnRegister();

            View.OnTappedSignal.AddListener(HandleTapped);
            OnChatMessageSignal.AddListener(OnChatMessageCallback);
            OnPendingInviteSignal.AddListener(OnPendingInviteCallback);
            TryDisplayFriendsScreenSignal.AddListener(OnTryDisplayFriendsScreen);
            // Bound straight to the view method, so friend-count changes update the text without
            // passing through this mediator.
            SocialService.OnOnlineFriendsCountChangedSignal.AddListener(View.SetOnlineFriendsCount);

            // When kill-switched, the view is hidden, but the listeners stay registered and the
            // refresh below still runs.
            if (SocialService.IsKillSwitched())
            {
                View.gameObject.SetActive(false);
            }

            // This will update the indicator when the mediator is registered
            RefreshSocialData();
        }

        public override void OnRemove()
        {
            base.OnRemove();

            View.OnTappedSignal.RemoveListener(HandleTapped);
            OnChatMessageSignal.RemoveListener(OnChatMessageCallback);
            OnPendingInviteSignal.RemoveListener(OnPendingInviteCallback);
            TryDisplayFriendsScreenSignal.RemoveListener(OnTryDisplayFriendsScreen);
            SocialService.OnOnlineFriendsCountChangedSignal.RemoveListener(View.SetOnlineFriendsCount);
        }

        private void HandleTapped()
        {
            // TryDisplayFriendsScreen is handed to the network gate to run; the second argument is
            // passed as null.
            SocialService.DoNetworkConnectionGate(TryDisplayFriendsScreen, null);
        }

        private void OnTryDisplayFriendsScreen()
        {
            if (NumberOfTimesSocialDataFetchedInASession >= 1)
            {
                return;
            }
            NumberOfTimesSocialDataFetchedInASession++;
            TryDisplayFriendsScreen();
        }

        private void TryDisplayFriendsScreen()
        {
            // A call made before the fetched flag is set only starts the fetch. The screen opens
            // on a later call, once the flag is set.
            if (!SocialService.GetFriendsAndInvitesFetchedFlag())
            {
                SocialService.FetchFriendsAndInvites();
            }
            else
            {
                ToggleFriendsScreen();
            }
        }

        private void ToggleFriendsScreen()
        {
            // Dispatched before any friends UI is shown.
            DropStickiedCardSignal.Dispatch();
            if (!SocialService.IsUserPersonaDisplayNameSet())
            {
                // When no display name is set, the name selector comes first. Its callback then
                // shows the list rather than toggling it.
                SocialService.ShowPersonaNameSelector(OnPersonaNameSelected);
            }
            else
            {
                SocialService.SetFriendsListVisibility(IxlaRia.SocialViewLayerAction.Toggle);
            }
            // Refreshes after each toggle so the badge and friend count are current.
            RefreshSocialData();
        }

        /// <summary>
        /// OnEnable is a Unity message on this mediator's object. View is still null until
        /// injection, so an enable before registration does nothing.
        /// </summary>
        public void OnEnable()
        {
            if (View != null)
            {
                // There is an issue where the indicator needs to be updated whenever it's shown to the player
                // And the mediator's OnRegister doesn't occur along with the View's Start behaviors.
                // This check forces a refresh of the "unread messages" indicator
                RefreshSocialData();
            }
        }

        /// <summary>
        /// The chat log payload is ignored; counts are re-read from the service.
        /// </summary>
        private void OnChatMessageCallback(IxlaRia.ChatLog log)
        {
            UpdateMessageCount();
        }

        private void OnPendingInviteCallback()
        {
            UpdateInviteCount();
        }

        private void OnPersonaNameSelected()
        {
            SocialService.SetFriendsListVisibility(IxlaRia.SocialViewLayerAction.Show);
        }

        /// <summary>
        /// Only SocialService is checked; View is used as set.
        /// </summary>
        private bool AreDependenciesInitialized()
        {
            return SocialService != null;
        }
        
        private void RefreshSocialData()
        {
            UpdateMessageCount();
            UpdateFriendsCount();
        }

        private void UpdateFriendsCount()
        {
            if (!AreDependenciesInitialized())
            {
                View.SetOnlineFriendsCount(0);
                return;
            }

            int numberOfOnlineFriends = SocialService.GetNumberOfFriendsOnline();
            View.SetOnlineFriendsCount(numberOfOnlineFriends);
        }
        
        private void UpdateMessageCount()
        {
            if (!AreDependenciesInitialized())
            {
                // Do nothing, which leaves the badge showing as blank.
                // After OnRegister, the badge will update properly.
                return;
            }

            FetchAndUpdateBadgeCount();
        }
        
        /// <summary>
        /// Like UpdateMessageCount, this recomputes the combined total rather than only the invite
        /// part.
        /// </summary>
        private void UpdateInviteCount()
        {
            if (!AreDependenciesInitialized())
            {
                return;
            }

            FetchAndUpdateBadgeCount();
        }
        
        /// <summary>
        /// The badge is the sum of both counts: 2 unread messages and 1 pending invite give 3.
        /// </summary>
        private void FetchAndUpdateBadgeCount()
        {
            int numberOfMessages = SocialService.GetChatUnreadMessageCount();
            int numberOfInvites = SocialService.GetPendingInvitesCount();
            int totalBadgeCount = numberOfMessages + numberOfInvites;
            View.UpdateBadgeCount(totalBadgeCount);
        }
    }

    public class OnChatMessageSignal : Signal<IxlaRia.ChatLog>
    {
    }

    public class OnPendingInviteSignal : Signal
    {
    }

    public class TryDisplayFriendsScreenSignal : Signal
    {
    }
}
