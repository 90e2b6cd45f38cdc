
/*
 * Retained StrangeIoC command that asks for a social data refetch and stays alive until every
 * expected fetch callback arrives. It always waits for invites and anonymous friends, and waits
 * for Facebook friends only when the user is logged in to Facebook. Each handler unsubscribes
 * itself, increments CallbackCount and checks the total. When the total is reached, the command
 * closes all screen views, signals success and releases itself.
 */
namespace IxlaRia
{
	public class FetchAllFriendsAndInvitesCommand : strange.extensions.command.impl.Command
	{
		/// <summary>
		/// Compared with NUMBER_OF_CALLBACKS_NEEDED, which starts at 3 and drops to 2 when Facebook
		/// is not logged in.
		/// </summary>
		private int CallbackCount;
		private int NUMBER_OF_CALLBACKS_NEEDED = 3;
		
		[Inject]
		public InitiateRefetchOfSocialDataSignal InitiateRefetchOfSocialDataSignal { get; set; }

		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

		[Inject]
		public IScreenLoader ScreenLoader { get; set; }

		[Inject]
		public OnInvitesFetchedSignal OnInvitesFetchedSignal { get; set; }

		[Inject]
		public OnAnonymousFriendsFetchedSignal OnAnonymousFriendsFetchedSignal { get; set; }
		
		[Inject]
		public OnFacebookFriendsFetchedSignal OnFacebookFriendsFetchedSignal { get; set; }
		
		[Inject]
		public OnSuccessfullyAddedFriendsAndInvitesToDatabaseSignal OnSuccessfullyAddedFriendsAndInvitesToDatabaseSignal { get; set; }

		public override void Execute()
		{
			// Retain keeps the command alive after Execute returns, until Release is called.
			Retain();
			
			// Listeners are added before the refetch is dispatched, so a fetch that signals during
			// Dispatch is still counted.
			PrepareForFriendsAndInvitesSuccessSignal();
			InitiateRefetchOfSocialDataSignal.Dispatch();
		}
		
		private void PrepareForFriendsAndInvitesSuccessSignal()
		{
			OnInvitesFetchedSignal.AddListener(OnInvitesFetched);
			OnAnonymousFriendsFetchedSignal.AddListener(OnAnonymousFriendsFetched);
			
			if (IxlaRiaWrapper.Instance.NimbleFacebook.GetState() == NimbleBridge_Facebook2.State.FACEBOOK_LOGGED_IN) // Only wait for this callback if the user is logged in with FB.
			{
				OnFacebookFriendsFetchedSignal.AddListener(OnFacebookFriendsFetched);
			}
			else
			{
				NUMBER_OF_CALLBACKS_NEEDED--;
			}
		}
		
		private void OnInvitesFetched()
		{
			OnInvitesFetchedSignal.RemoveListener(OnInvitesFetched);
			CallbackCount++;
			CheckIfAllCallbacksHaveBeenReceived();
		}

		private void OnAnonymousFriendsFetched()
		{
			OnAnonymousFriendsFetchedSignal.RemoveListener(OnAnonymousFriendsFetched);
			CallbackCount++;
			CheckIfAllCallbacksHaveBeenReceived();
		}
		
		private void OnFacebookFriendsFetched()
		{
			OnFacebookFriendsFetchedSignal.RemoveListener(OnFacebookFriendsFetched);
			CallbackCount++;
			CheckIfAllCallbacksHaveBeenReceived();
		}
		
		private void CheckIfAllCallbacksHaveBeenReceived()
		{
			if (CallbackCount == NUMBER_OF_CALLBACKS_NEEDED)
			{
				ScreenLoader.CloseAllScreenViews();
				OnSuccessfullyAddedFriendsAndInvitesToDatabaseSignal.Dispatch();
				Release();
			}
		}
	}
}
