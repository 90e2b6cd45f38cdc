/*
 * Unity view for the screen shown after a DrateDor account is created. Awake binds ClaimGiftButton
 * to OnClaimGiftButtonClickedSignal, which DrateDorSuccessfullyCreatedViewMediator listens to.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRia
{
	public class DrateDorSuccessfullyCreatedView : ScreenView, IDrateDorSuccessfullyCreated
	{
#pragma warning disable 0649 //suppress warning for uninitialized convenience members
		[SerializeField] public Button ClaimGiftButton;
#pragma warning restore 0649

		/// <summary>
		/// These are public fields, so Unity serializes them and they can be assigned in the
		/// inspector.
		/// </summary>
		public GameObject AccountCreateTitleTextObj;
		public GameObject ThankYouTitleTextObj;
		public GameObject EmailTextObj;
		public GameObject LookingUpGameProgressTextObj;
		public GameObject SearchingProfileTextObj;
		public GameObject GiftTextObj;
		
		public readonly strange.extensions.signal.impl.Signal OnClaimGiftButtonClickedSignal = new strange.extensions.signal.impl.Signal();

		protected override void Awake()
		{
			base.Awake();
			ViewUtils.BindSignalToButton(ClaimGiftButton, OnClaimGiftButtonClickedSignal);
		}

		public void InitializeView()
		{
			
		}

		public void SetToAccountCreatedMode()
		{
			
		}

		public void SetToClaimGiftMode()
		{
			
		}
	}
}
