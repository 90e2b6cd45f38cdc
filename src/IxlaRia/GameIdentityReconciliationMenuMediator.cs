/*
 * Keeps the reconciliation menu view in step with the controller. It listens for state changes and
 * retry presses, and applies the current state once at registration so the view is correct before
 * the first signal. It removes both listeners on removal.
 */
namespace IxlaRia
{ 
	public class GameIdentityReconciliationMenuMediator : BaseIdentityReconciliationMenuMediator<GameIdentityReconciliationMenuView>
	{
		[Inject]
		public IdentityConflictStateChangeSignal IdentityConflictStateChangeSignal { private get; set; }

		public override void OnRegister()
		{
			base.OnRegister();

			View.OnRetryButtonPressedSignal.AddListener(OnRetryButtonClicked);
			IdentityConflictStateChangeSignal.AddListener(OnIdentityConflictStateChanged);
			OnIdentityConflictStateChanged(Controller.CurrentState);
		}

		public override void OnRemove()
		{
			IdentityConflictStateChangeSignal.RemoveListener(OnIdentityConflictStateChanged);
			View.OnRetryButtonPressedSignal.RemoveListener(OnRetryButtonClicked);
			base.OnRemove();
		}

		protected void OnRetryButtonClicked()
		{
			Controller.FetchProfileData();
		}

		void OnIdentityConflictStateChanged(IdentityReconciliationState state)
		{
			// Reads Controller.CurrentState instead of the signal argument, so the view always
			// shows the controller's latest state.
			View.State = Controller.CurrentState;
		}
	}

}
