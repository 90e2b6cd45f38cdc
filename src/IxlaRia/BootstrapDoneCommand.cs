namespace IxlaRia
{
	/// <summary>
	///	This signal is emitted once all components of the social flow are done.
	/// </summary>
	public class BootstrapDoneSignal : strange.extensions.signal.impl.Signal
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BootstrapDoneSignal"/> class.
		/// </summary>
		public BootstrapDoneSignal()
		{

		}
	}

	/// <summary>
	///	This command is triggered after all components of social flow are done.
	/// Friends and invites are fetched, presence is broadcast and the identity is cached here.
	/// </summary>
	public class BootstrapDoneCommand : strange.extensions.command.impl.Command
	{
		/// <summary>
		///	Gets or sets the friends fetch invites signal.
		/// </summary>
		/// <value>
		/// The friends fetch invites signal.
		/// </value>
		[Inject] public FriendsFetchInvitesSignal FriendsFetchInvitesSignal { get; set; }

		[Inject] public FriendsFetchWithPresenceSubscribeSignal FriendsFetchWithPresenceSubscribeSignal { get; set; }

		[Inject] public FetchFacebookUserInfoSignal FetchFacebookUserInfo { get; set; }
		
		[Inject] public FetchFacebookFriendsInfoSignal FetchFacebookFriendsInfo { get; set; }

		/// <summary>
		///	Gets or sets the presence broadcast signal.
		/// </summary>
		/// <value>
		///	The presence broadcast signal.
		/// </value>
		[Inject] public PresenceBroadcastSignal PresenceBroadcastSignal { get; set; }

		/// <summary>
		///	Gets or sets the controller.
		/// </summary>
		/// <value>
		///	The controller.
		/// </value>
		[Inject] public BootstrapController Controller { get; set; }

		[Inject] public CachePlayerIdentitySignal CachePlayerIdentitySignal { get; set; }

		/// <summary>
		/// This command is triggered after all components of social flow are done.
		/// Friends and invites are fetched, presence is broadcast and the identity is cached here.
		/// </summary>
		public override void Execute()
		{
			// The connecting flag is cleared before anything else so that a new identity flow can
			// start even if a later step throws.
			Controller.OnBootstrapFlowComplete ();

			FetchInvitesAndFriends();
			BroadcastPresenceOnline();
			CacheIdentity();

			// This runs last, after the identity has been cached.
			FetchSecondaryAuthenticatorInfo();

		}

		private void FetchInvitesAndFriends()
		{
			FriendsFetchInvitesSignal.Dispatch ();
			FriendsFetchWithPresenceSubscribeSignal.Dispatch ();

			// This flag reflects the network status when the fetch signals are dispatched, not
			// whether the fetches succeed.
			if (IxlaRiaWrapper.Instance.NimbleNetworkWrapper.GetNetworkStatus() == NimbleBridge_Network.NimbleBridge_Network_Status.STATUS_OK)
			{
				IxlaRiaWrapper.Instance.ServiceStatus.FriendsAndInvitesFetched = true;
			}
		}

		private void BroadcastPresenceOnline()
		{
			// The player is announced Online only after friends have been subscribed with
			// presence.
			PresenceBroadcastSignal.Dispatch(UserPresenceStandardStatusID.Online);
		}

		private void CacheIdentity()
		{
			CachePlayerIdentitySignal.Dispatch ();
		}

		private void FetchSecondaryAuthenticatorInfo()
		{
			IxlaRiaWrapper.Instance.HandleFBStateChange(IxlaRiaWrapper.Instance.NimbleFacebook.GetState());
		}
	}
}
