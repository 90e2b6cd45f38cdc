/*
 * Keeps the friends menu sorted by rank. It requests a rank list update when registered, enabled
 * or when a friend is added, and gives the rank service to each comparer that is a
 * HeroesFriendSortComparer. It re-sorts the menu's entries whenever the update completes.
 */
namespace BravoNor.Social
{

	using BravoNor.PVP;
	using strange.extensions.mediation.impl;

	public class HeroesFriendsMenuControllerMediator : Mediator
	{
		[Inject] public HeroesFriendsMenuControllerView         View { private get; set; }
		[Inject] public UpdateFriendsRankListSignal             UpdateFriendsRankListSignal { private get; set; }
		[Inject] public IxlaRiaWrapper                          IxlaRiaWrapper { private get; set; }
		[Inject] public IFriendsRankService                     IFriendsRankService { private get; set; }
		[Inject] public OnUpdateFriendsRankListCompleteSignal   OnUpdateFriendsRankListCompleteSignal { private get; set; }

		private strange.extensions.signal.impl.Signal<IxlaRia.FriendRecord>   FriendAddedSignal;

		public override void OnRegister()
		{
			UpdateFriendsRankListSignal.Dispatch();

			// Kept so that OnRemove detaches from the same signal instance it was added to.
			FriendAddedSignal = IxlaRiaWrapper.GetFriendsDatabase().FriendAddedSignal;
			FriendAddedSignal.AddListener(AddFriendCallback);

			OnUpdateFriendsRankListCompleteSignal.AddListener(HandleFriendRankUpdated);

			ProvideFriendsRankServiceToComparer(View.FriendsMenuView.OnlineComparer);
			ProvideFriendsRankServiceToComparer(View.FriendsMenuView.OfflineComparer);
			ProvideFriendsRankServiceToComparer(View.FriendsMenuView.InvitationComparer);
			//need to call the sort entries for the rank data to get populated.
			View.FriendsMenuView.EntriesUpdated();
		}

		private void ProvideFriendsRankServiceToComparer(IxlaRia.SortComparerBase onlineComparer)
		{
			// Comparers of any other type are left untouched.
			HeroesFriendSortComparer sortComparer = onlineComparer as HeroesFriendSortComparer;
			if(sortComparer != null)
			{
				sortComparer.IFriendsRankService = IFriendsRankService;
			}
		}

		public void OnEnable()
		{   
			// The null check covers OnEnable running before injection has set the signal.
			if (UpdateFriendsRankListSignal != null)
			{
				UpdateFriendsRankListSignal.Dispatch();
			}
		}

		public override void OnRemove()
		{
			// This is null when OnRegister never reached the assignment.
			if (FriendAddedSignal != null)
			{
				FriendAddedSignal.RemoveListener(AddFriendCallback);
			}

			OnUpdateFriendsRankListCompleteSignal.RemoveListener(HandleFriendRankUpdated);
		}

		private void HandleFriendRankUpdated()
		{
			View.FriendsMenuView.EntriesUpdated();
		}

		private void AddFriendCallback(IxlaRia.FriendRecord friendRecord)
		{
			// The added friend itself is not used; the whole rank list is refreshed.
			UpdateFriendsRankListSignal.Dispatch();
		}
	}
}
