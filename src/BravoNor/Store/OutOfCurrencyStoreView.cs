/*
 * Out-of-currency store screen with a single gems tab; its public fields are read by the mediator.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace BravoNor.Store
{
	public sealed class OutOfCurrencyStoreView : StoreView
	{
		public UIBehaviour GemsTab;

		public Transform GemsContent;

		public int GemsNeeded;

		public BravoNor.Purchasing.PurchaseRequest AttemptedPurchaseRequest;

		public void ShowGemsTab()
		{
			GemsTab.gameObject.SetActive(true);
		}

		public void AddOfferToGems(GameObject offerView)
		{
			// Passing false keeps the offer's local layout under the content.
			offerView.transform.SetParent(GemsContent, false);
		}

		public override void ClearExistingOffers()
		{
			foreach (Transform child in GemsContent.transform)
			{
				// Destroy is deferred until the end of the frame.
				Object.Destroy(child.gameObject);
			}
		}
	}
}
