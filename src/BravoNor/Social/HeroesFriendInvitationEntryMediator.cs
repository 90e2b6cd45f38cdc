/*
 * Fills a friend invitation entry's profile with rank data looked up by the entry's persona id. It
 * does this once at registration and again each time the friends rank list finishes updating.
 */
namespace BravoNor.Social
{

	using IxlaRia;
	using strange.extensions.mediation.impl;

	public class HeroesFriendInvitationEntryMediator : Mediator
	{
		[Inject] public HeroesFriendInvitationEntryView View { private get; set; }
		[Inject] public IFriendsRankService FriendsRankService { private get; set; }
		[Inject] public OnUpdateFriendsRankListCompleteSignal UpdateRankSignal { private get; set; }

		public override void OnRegister()
		{
			UpdateRankSignal.AddListener(UpdateFriendRank);
			// Called once directly so the profile is filled without waiting for the next rank
			// update.
			UpdateFriendRank();
		}

		public override void OnRemove()
		{
			UpdateRankSignal.RemoveListener(UpdateFriendRank);
		}

		/// <summary>
		/// The profile is filled only once a persona id exists. Rank updates retry it.
		/// </summary>
		public void UpdateFriendRank()
		{
			string personaID = View.FriendInvitationEntryView.GetPersonaId();
			if (string.IsNullOrEmpty(personaID))
			{
				return;
			}

			View.PlayerProfileView.SetProfileViewData(FriendsRankService.GetProfileData(personaID));
		}
	}
}
