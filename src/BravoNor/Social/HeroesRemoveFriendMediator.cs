/*
 * Fills a remove-friend dialog with the chosen friend's name and PvP rank profile. The mediator
 * listens for the inner RemoveFriendView's record being set and for the friends rank list
 * finishing an update. Both paths end in UpdateFriendRank, which fetches profile data by persona
 * id. OnRemove drops both listeners.
 */
using IxlaRia;
using BravoNor.PVP;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace BravoNor.Social
{
    /// <summary>
    /// Holds the scene references the mediator needs; RemoveFriendView supplies the friend record
    /// and the signal fired when it is set.
    /// </summary>
    public class HeroesRemoveFriendView : View
    {
        public RemoveFriendView RemoveFriendView;
        public Text FriendName;
        public PvpProfileInstantiatingView PvpProfileInstantiatingView;
    }

    public class HeroesRemoveFriendMediator : Mediator
    {
        [Inject]
        public HeroesRemoveFriendView View { private get; set; }

        [Inject]
        public IFriendsRankService FriendsRankService { private get; set; }

        [Inject]
        public OnUpdateFriendsRankListCompleteSignal UpdateRankSignal { private get; set; }

        public override void OnRegister()
        {
            View.RemoveFriendView.OnFriendRecordSetSignal.AddListener(HandleFriendRecordSetSignal);
            UpdateRankSignal.AddListener(UpdateFriendRank);
            // The record may already have been set before this listener was added, so the profile
            // is filled now rather than waiting for a signal.
            if (View.RemoveFriendView.FriendRecord != null)
            {
                SetFriendProfileFromRemoveFriendView();
            }
        }

        public override void OnRemove()
        {
            View.RemoveFriendView.OnFriendRecordSetSignal.RemoveListener(HandleFriendRecordSetSignal);
            UpdateRankSignal.RemoveListener(UpdateFriendRank);
        }

        private void HandleFriendRecordSetSignal()
        {
            SetFriendProfileFromRemoveFriendView();
        }

        private void SetFriendProfileFromRemoveFriendView()
        {
            // Assumes FriendRecord is non-null; unlike UpdateFriendRank, this method has no null
            // check.
            View.FriendName.text = View.RemoveFriendView.FriendRecord.DisplayName;
            UpdateFriendRank();
        }

        /// <summary>
        /// Also runs on every rank list update; with no FriendRecord set yet, or an empty persona
        /// id, the profile view is left unchanged.
        /// </summary>
        public void UpdateFriendRank()
        {
            var personaId = View.RemoveFriendView.FriendRecord?.PersonaId;
            if (!string.IsNullOrEmpty(personaId))
            {
                View.PvpProfileInstantiatingView.SetProfileViewData(FriendsRankService.GetProfileData(personaId));
            }
        }
    }
}
