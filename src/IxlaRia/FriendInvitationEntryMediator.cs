using strange.extensions.mediation.impl;

namespace IxlaRia
{
	/// <summary>
	/// Mediator for friend invitations entry.
	/// </summary>	
	public class FriendInvitationEntryMediator : Mediator
	{
		/// <summary>
		/// Turns the accept and decline buttons into invitation signals keyed by PersonaId.
		/// </summary>
		public FriendInvitationEntryMediator() {}
		/// <summary>
		/// The FriendInvitationEntryView to mediate.
		/// </summary>
		[Inject]
		public FriendInvitationEntryView View { get; set; }

		/// <summary>
		/// Signal dispatched to request accepting an invitation.
		/// </summary>		
		[Inject]
		public FriendPlayerAcceptInviteSignal FriendPlayerAcceptInviteSignal { get; set; }

		/// <summary>
		/// Signal dispatched to request declining an invitation.
		/// </summary>
		[Inject]
		public FriendPlayerDeclineInviteSignal FriendPlayerDeclineInviteSignal { get; set; }

		/// <summary>
		/// See parent class. Initialize the mediator.
		/// </summary>
		public override void OnRegister() 
		{
			base.OnRegister();

			View.OnAcceptButtonPressedSignal.AddListener(OnAcceptButtonClicked);
			View.OnDeclineButtonPressedSignal.AddListener(OnDeclineButtonClicked);
		}

		void OnAcceptButtonClicked()
		{
            // Only sends the request; the entry stays until the list view removes it.
            FriendPlayerAcceptInviteSignal.Dispatch(View.GetPersonaId());
        }

        void OnDeclineButtonClicked()
		{
            FriendPlayerDeclineInviteSignal.Dispatch(View.GetPersonaId());
        }

        /// <summary>
        /// See parent class. Remove all remaining event listeners.
        /// </summary>
        public override void OnRemove() 
		{
			// Listeners are removed in the order they were added, before base.OnRemove.
			View.OnAcceptButtonPressedSignal.RemoveListener(OnAcceptButtonClicked);
			View.OnDeclineButtonPressedSignal.RemoveListener(OnDeclineButtonClicked);
			base.OnRemove();
		}
		
	}		
}
