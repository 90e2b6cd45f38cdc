using strange.extensions.mediation.impl;

namespace BravoNor.AgeGate
{
	/// <summary>
	/// Confirm keeps the age entered, closes the screen and tells the waiting boot the dialog is
	/// dismissed.
	/// </summary>
	public class AgeGateScreenViewMediator : Mediator
	{
		[Inject]
		public AgeGateScreenView View { private get; set; }

		[Inject]
		public AgeValidationService AgeValidationService { private get; set; }

		[Inject]
		public BlockingDialogDismissedSignal BlockingDialogDismissedSignal { private get; set; }

		public override void OnRegister()
		{
			View.ConfirmClickedSignal.AddListener(HandleConfirmClicked);
		}

		public override void OnRemove()
		{
			View.ConfirmClickedSignal.RemoveListener(HandleConfirmClicked);
		}

		private void HandleConfirmClicked()
		{
			int age;
			// The field takes digits only; a confirm with no age entered keeps the screen up.
			if (!int.TryParse(View.AgeInput.text, out age))
			{
				return;
			}

			AgeValidationService.SetNewAge(age);
			View.Close();
			BlockingDialogDismissedSignal.Dispatch();
		}
	}
}
