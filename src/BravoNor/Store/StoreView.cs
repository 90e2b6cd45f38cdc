/*
 * Base for store views: the inspector wires the close and retry buttons to methods that dispatch
 * this view's signals, and subclasses clear their own offer displays. Loading, offline and
 * visibility helpers toggle the referenced objects.
 */
using BravoNor.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Store
{
	public abstract class StoreView : View
	{
		public Button CloseButton;
		public AssetLoadingSpinnerView LoadingIndicator;
		public GameObject OfflineMessage;
		public GameObject VisibleGameObjectChild;

		/// <summary>
		/// Plain Strange signals so a mediator can listen for button presses without referencing
		/// the UI buttons.
		/// </summary>
		public readonly Signal CloseButtonPressedSignal = new Signal();
		public readonly Signal GetOffersRetryButtonPressedSignal = new Signal();

		// Override for store grid clearing, and any other view specific cleanup
		public abstract void ClearExistingOffers();

		protected StoreView()
		{
		}

		public void OnCloseButtonClicked()
		{
			CloseButtonPressedSignal.Dispatch();
		}

		public void ShowLoading()
		{
			LoadingIndicator.Show();
		}

		public void HideLoading()
		{
			LoadingIndicator.Hide();
		}

		public void ShowOfflineMessage()
		{
			OfflineMessage.SetActive(true);
		}

		public void HideOfflineMessage()
		{
			OfflineMessage.SetActive(false);
		}

		public void HandleRetryGetOffers()
		{
			GetOffersRetryButtonPressedSignal.Dispatch();
		}

		/// <summary>
		/// Does nothing when no visibility child is assigned.
		/// </summary>
		public void SetVisible(bool visible)
		{
			if (VisibleGameObjectChild != null)
			{
				VisibleGameObjectChild.SetActive(visible);
			}
		}
	}
}
