/*
 * Connects the selection menu to the controller. Load-profile goes ahead only when a non-corrupt
 * identity is selected; it then opens the confirmation dialog and closes this menu. Any
 * IdentityConflictScreenBlockingDialogDismissedSignal also closes the menu, whatever its bool
 * value, and both resolution paths in the controller dispatch it.
 */
namespace IxlaRia
{

	public  class IdentityReconciliationMenuMediator : BaseIdentityReconciliationMenuMediator<IdentityReconciliationMenuView>
	{
	}

	public  class BaseIdentityReconciliationMenuMediator<TView> : ScreenMediator where TView : IdentityReconciliationMenuView
	{
		[Inject] public TView View { get; set; }
		[Inject] public IdentityReconciliationController Controller { get; set;}
		[Inject] public IdentityConflictScreenBlockingDialogDismissedSignal IdentityConflictScreenBlockingDialogDismissedSignal { get; set; }

		public override void OnRegister()
		{
			base.OnRegister();
			View.OnLoadProfileButtonPressedSignal.AddListener(OnLoadProfileButtonClicked);
			IdentityConflictScreenBlockingDialogDismissedSignal.AddListener(OnProfileAutoSelected);
		}

		public override void OnRemove()
		{
			View.OnLoadProfileButtonPressedSignal.RemoveListener(OnLoadProfileButtonClicked);
			IdentityConflictScreenBlockingDialogDismissedSignal.RemoveListener(OnProfileAutoSelected);
			base.OnRemove();
		}

		private void OnLoadProfileButtonClicked()
		{
			if (Controller.IsValidProfileSelected())
			{
				Controller.DisplayConfirmationDialog();
				View.Close();
			}
		}

		private void OnProfileAutoSelected(bool unused)
		{
			View.Close();
		}

	}
}
