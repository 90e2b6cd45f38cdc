/*
 * Mediates the friend profile screen. It shows the friend's name and passes challenge and remove
 * clicks to PlayerChatController. It closes the view when a friend is removed or a challenge
 * screen becomes visible. Listeners added in OnRegister are removed in OnRemove.
 */
using BravoNor.Core;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{ 
	public class PlayerProfileMediator : ScreenMediator
	{
        [Inject]
        public PlayerProfileView View { get; set; }

        [Inject]
        public PlayerChatController Controller { get; set; }

        [Inject]
        public FriendRemoveSignal FriendRemoveSignal { get; set; }

        [Inject]
        public ChallengeScreenVisibleSignal ChallengeScreenVisibleSignal { get; set; }

        public override void OnRegister()
        {
            base.OnRegister();
            View.OnChallengeButtonClickedSignal.AddListener(OnChallengeButtonClicked);
            View.OnRemoveButtonClickedSignal.AddListener(OnRemoveButtonClicked);
            View.OnFriendRecordSetSignal.AddListener(OnFriendRecordSet);

            ChallengeScreenVisibleSignal.AddListener(OnChallengeScreenShown);
            FriendRemoveSignal.AddListener(OnFriendRemoved);
            // Applies a record that was assigned before registration.
            OnFriendRecordSet();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            FriendRemoveSignal.RemoveListener(OnFriendRemoved);
			View.OnFriendRecordSetSignal.RemoveListener(OnFriendRecordSet);
			View.OnChallengeButtonClickedSignal.RemoveListener(OnChallengeButtonClicked);
			View.OnRemoveButtonClickedSignal.RemoveListener(OnRemoveButtonClicked);

            // The challenge-screen signal is null-checked before unsubscribing, unlike the other
            // signals.
            if (ChallengeScreenVisibleSignal != null)
            {
                ChallengeScreenVisibleSignal.RemoveListener(OnChallengeScreenShown);
            }
        }

        private void OnFriendRecordSet()
        {
            if (View.FriendRecord == null)
            {
                return;
            }

            View.SetTitleText(View.FriendRecord.DisplayName);

            // Remove stays interactable only for anonymous friends. For any other record the
            // button is disabled.
            if (!View.FriendRecord.IsAnonymousFriend)
            {
                View.DisableRemoveFriend();
            }
        }

        private void OnRemoveButtonClicked()
        {
            Controller.RemoveFriend(View.FriendRecord);
        }

        private void OnChallengeButtonClicked()
        {
            Controller.ChallengePlayer(View.FriendRecord);
        }

        /// <summary>
        /// Any removal closes the screen. The argument is not compared with the friend being shown.
        /// </summary>
        void OnFriendRemoved(FriendRecord friend)
        {
            View.Close();
        }

        private void OnChallengeScreenShown()
        {
            View.Close();
        }
    }
}
