/*
 * Mediator for the account-created view. It subscribes to the claim-gift click signal in
 * OnRegister and removes the same handler in OnRemove.
 */
using TMPro;
using UnityEngine;

namespace IxlaRia
{
	public class DrateDorSuccessfullyCreatedViewMediator : ScreenMediator
	{
		[Inject] public DrateDorSuccessfullyCreatedView View { private get; set; }
		[Inject] public IDrateDorRegistrationSuccessfulController DrateDorRegistrationSuccessfulController { private get; set; }
		
		public override void OnRegister()
		{
			base.OnRegister();
			View.OnClaimGiftButtonClickedSignal.AddListener(OnClaimGiftButtonClicked);
		}

		public override void OnRemove()
		{
			base.OnRemove();
			View.OnClaimGiftButtonClickedSignal.RemoveListener(OnClaimGiftButtonClicked);
		}

		private void OnClaimGiftButtonClicked()
		{
			
		}
	}
}
