/*
 * Handles the remove-friend confirmation. A submit press asks the connection gate to run the
 * removal and closes the view straight away. The removal dispatches FriendRemoveSignal with the
 * view's friend record. No action is given for the not-connected case.
 */
using strange.extensions.mediation.impl;

namespace IxlaRia
{
	public class RemoveFriendMediator : ScreenMediator
	{
		#region Inject Properties
		[Inject]
		public RemoveFriendView View {get; set;}
		[Inject]
		public SocialNetworkConnectionGateSignal SocialNetworkConnectionGateSignal { get; set; }
		[Inject]
		public FriendRemoveSignal FriendRemoveSignal { get; set; }
		#endregion

		#region Implemented Abstract Members of Mediator

		public override void OnRegister()
		{
			base.OnRegister ();
			View.OnSubmitButtonClickedSignal.AddListener(OnSubmitButtonClicked);
			View.OnFriendRecordSetSignal.AddListener(OnFriendRecordSet);
		}

		#endregion

		#region Event Handling

		private void OnFriendRecordSet()
		{
			
		}

		private void OnSubmitButtonClicked()
		{
			SocialNetworkConnectionGateSignal.Dispatch (new SocialNetworkConnectionGateResponse {
				NetworkConnectedAction = RemoveFriend,
				NetworkNotConnectedAction = null
			} );

			View.Close ();
		}

		/// <summary>
		/// Runs only when the gate invokes NetworkConnectedAction, and sends whichever record the
		/// view holds at that moment.
		/// </summary>
		private void RemoveFriend()
		{
			FriendRemoveSignal.Dispatch (View.FriendRecord);
		}
		#endregion

		public override void OnRemove()
		{
			// Both listeners added in OnRegister are removed.
			base.OnRemove ();
			View.OnFriendRecordSetSignal.RemoveListener (OnFriendRecordSet);
			View.OnSubmitButtonClickedSignal.RemoveListener(OnSubmitButtonClicked);
		}
	}
}
