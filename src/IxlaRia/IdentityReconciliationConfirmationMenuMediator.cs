/*
 * Connects the confirmation screen's buttons to IdentityReconciliationController. Confirm loads
 * the selected profile, while cancel and the close button return to the selection screen, and each
 * then closes this view. The generic base lets a derived view type reuse the same wiring, and
 * listeners added in OnRegister are removed in OnRemove.
 */
namespace IxlaRia
{
	public  class IdentityReconciliationConfirmationMenuMediator : BaseIdentityReconciliationConfirmationMenuMediator<IdentityReconciliationConfirmationMenuView>
	{
	}

	public  class BaseIdentityReconciliationConfirmationMenuMediator<TView> : ScreenMediator where TView : IdentityReconciliationConfirmationMenuView
	{
		[Inject] public TView View { get; set; }
		[Inject] public IdentityReconciliationController Controller { get; set; }
		
		public override void OnRegister()
		{
			base.OnRegister();
			View.OnConfirmButtonPressedSignal.AddListener(OnConfirmButtonClicked);
			View.OnCancelButtonPressedSignal.AddListener(OnCancelButtonClicked);
		}
		
		private void OnConfirmButtonClicked()
		{
			Controller.LoadSelectedProfile();
			View.Close();
		}

		private void OnCancelButtonClicked()
		{
			Controller.GoBackToIdentityReconciliationScreen();
			View.Close();
		}

		protected override void OnCloseButtonClicked ()
		{
			Controller.GoBackToIdentityReconciliationScreen ();
			base.OnCloseButtonClicked ();
		}

		public override void OnRemove()
		{
			View.OnConfirmButtonPressedSignal.RemoveListener(OnConfirmButtonClicked);
			View.OnCancelButtonPressedSignal.RemoveListener(OnCancelButtonClicked);
            base.OnRemove ();
		}
	}
}
