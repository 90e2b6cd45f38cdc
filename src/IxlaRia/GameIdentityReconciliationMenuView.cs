/*
 * Shows one of three panels for the reconciliation menu according to a state property: loading,
 * the identity list, or an error with a retry button. Retry presses are exposed as a signal. Every
 * state assignment first hides all panels and disables the load button, then turns on only what
 * the new state needs. A state without a case therefore shows nothing and keeps loading disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace IxlaRia{
	public class GameIdentityReconciliationMenuView : IdentityReconciliationMenuView
	{
		public GameObject LoadingState;
		public GameObject ErrorState;
		public Button RetryButton;

		public Signal OnRetryButtonPressedSignal;

		IdentityReconciliationState state;

		public IdentityReconciliationState State { 
			get
			{
				return state;
			}
			set
			{
				state = value;
				ShowLoadingState(false);
				ShowLoadedState(false);
				ShowErrorState(false);
				LoadProfileButton.interactable = false;
				switch (state)
				{
				case IdentityReconciliationState.LoadingData :
					ShowLoadingState(true);
					break;
				case IdentityReconciliationState.Loaded :
					ShowLoadedState(true);
					// Only Loaded makes the load button usable.
					LoadProfileButton.interactable = true;
					break;
				case IdentityReconciliationState.Error :
					ShowErrorState(true);
					break;
				}
			}
		}

		#region UnityEngine

		protected override void Awake()
		{
			base.Awake();

			// The signal exists only after Awake, so it is null before then.
			OnRetryButtonPressedSignal = new Signal();
			ViewUtils.BindSignalToButton(RetryButton, OnRetryButtonPressedSignal);
		}

		protected override void OnDestroy()
		{
			// The check covers a RetryButton that was never assigned or has already been
			// destroyed, which Unity's null comparison treats as null.
			if (null != RetryButton) 
			{
				RetryButton.onClick.RemoveAllListeners();
			}
			base.OnDestroy();
		}
		#endregion

		protected void ShowLoadingState(bool visible)
		{
			if (null != LoadingState) 
			{
				LoadingState.SetActive(visible);
			}
		}

		protected void ShowErrorState(bool visible)
		{
			if (null != ErrorState) 
			{
				ErrorState.SetActive(visible);
			}
		}

		protected void ShowLoadedState(bool visible)
		{
			if (null != IdentitiesListContainer) 
			{
				IdentitiesListContainer.SetActive(visible);
			}
		}

		// confirmation menu can not be forced closed
		public override bool CanForceClose()
		{
			return false;
		}
	}
}
