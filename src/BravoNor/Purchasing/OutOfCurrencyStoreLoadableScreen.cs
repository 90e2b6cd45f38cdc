/*
 * A loadable screen that carries the gem shortfall and the blocked purchase request. It copies
 * both onto each instantiated prefab that has an OutOfCurrencyStoreView, and it requests store
 * content once the screen has loaded.
 */
using BravoNor.Common;
using BravoNor.Store;
using UnityEngine;

namespace BravoNor.Purchasing
{
	public class OutOfCurrencyStoreLoadableScreen : PrefabListLoadableScreen
	{
		public int GemsNeeded;

		public PurchaseRequest AttemptedPurchaseRequest;

		[Inject]
		public RequestStoreContentSignal RequestStoreContentSignal { private get; set; }

		protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
		{
			OutOfCurrencyStoreView component = instantiatedObject.GetComponent<OutOfCurrencyStoreView>();
			// Prefabs without the view are skipped silently.
			if (null != component)
			{
				component.GemsNeeded = GemsNeeded;
				component.AttemptedPurchaseRequest = AttemptedPurchaseRequest;
			}
		}

		public override void OnScreenLoaded()
		{
			RequestStoreContentSignal.Dispatch();
		}
	}
}
