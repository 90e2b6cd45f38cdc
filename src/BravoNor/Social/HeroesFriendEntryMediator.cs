/*
 * Fills one friend entry's profile card from the friend's record. The picture is fetched once on
 * register, and rank profile data is reapplied each time the friends rank update completes.
 */
namespace BravoNor.Social
{

	using BravoNor.PVP;
	using UnityEngine;
	using strange.extensions.mediation.impl;

	public class HeroesFriendEntryMediator : Mediator
	{
		[Inject] public HeroesFriendEntryView                   View               { private get; set; }
		[Inject] public SocialService                           SocialService      { private get; set; }
		[Inject] public IFriendsRankService                     FriendsRankService { private get; set; }
		[Inject] public OnUpdateFriendsRankListCompleteSignal   UpdateRankSignal { private get; set; }

		private IxlaRia.FriendRecord    FriendRecord;
		private Sprite                  PicData;

		public override void OnRegister()
		{
			FriendRecord    = View.IxlaRiaFriendEntryView.GetFriendRecord();
			// With no record, the mediator stops here and never listens for rank updates.
			if(FriendRecord == null)
			{
				return;
			}

			PicData = SocialService.GetFacebookPicGivenPersonaID(FriendRecord.PersonaId);

			SetProfileViewData();

			UpdateRankSignal.AddListener(OnUpdateRankListCallback);
		}

		public override void OnRemove()
		{
			UpdateRankSignal.RemoveListener(OnUpdateRankListCallback);
		}

		public void OnUpdateRankListCallback()
		{
			SetProfileViewData();
		}

		private void SetProfileViewData()
		{
			// Anonymous friends, and friends with no picture, use the overload that takes no
			// sprite.
			if (!FriendRecord.IsAnonymousFriend && PicData != null)
			{
				View.PlayerProfileView.SetProfileViewData(FriendsRankService.GetProfileData(FriendRecord.PersonaId), PicData);
			}
			else
			{
				View.PlayerProfileView.SetProfileViewData(FriendsRankService.GetProfileData(FriendRecord.PersonaId));
			}
		}	
	}
}
