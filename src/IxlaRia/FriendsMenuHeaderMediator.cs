using strange.extensions.mediation.impl;

namespace IxlaRia
{
	/// <summary>
	/// Mediator for friends menu header. Supports both desktop and mobile friends screens
	/// </summary>	
	public class FriendsMenuHeaderMediator : Mediator 
	{
        /// <summary>
        /// Sends requests to show the add friend screen and to hide the friends screen.
        /// </summary>
        public FriendsMenuHeaderMediator() { }
        /// <summary>
        /// The FriendsMenuHeaderView to mediate.
        /// </summary>
        [Inject]
		public FriendsMenuHeaderView View { get; set; }

		/// <summary>
		/// Signal to dispatch when making FriendsMenu visible or invisible.
		/// </summary>
		[Inject]		
		public FriendScreenSetVisibilitySignal FriendScreenSetVisibilitySignal { get; set; }

		/// <summary>
		/// Signal dispatched to request showing add friend dialog.
		/// </summary>		
		[Inject]
		public FriendAddScreenShowSignal FriendAddScreenShowSignal { get; set; }

		/// <summary>
		/// See parent class. Initialize the mediator.
		/// </summary>
		public override void OnRegister() 
		{
			base.OnRegister();

			View.OnBackButtonPressedSignal.AddListener(OnBackButtonClicked);
			View.OnAddFriendsButtonPressedSignal.AddListener(OnAddFriendButtonClicked);
		}

		void OnBackButtonClicked()
		{
            // Back hides the social layer instead of going back through the screen history.
            FriendScreenSetVisibilitySignal.Dispatch(new SocialViewVisibilityParams(SocialViewLayerAction.Hide));
		}

		void OnAddFriendButtonClicked()
		{
		// Takes no arguments; the add friend screen reads its name input itself.
		FriendAddScreenShowSignal.Dispatch();
		}

		/// <summary>
		/// See parent class. Remove all remaining event listeners.
		/// </summary>
		public override void OnRemove() 
		{
			View.OnBackButtonPressedSignal.RemoveListener(OnBackButtonClicked);
			View.OnAddFriendsButtonPressedSignal.RemoveListener(OnAddFriendButtonClicked);
			base.OnRemove();
		}
		
	}		
}
