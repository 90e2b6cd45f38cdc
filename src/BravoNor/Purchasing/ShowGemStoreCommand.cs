/*
 * Declares the signal that carries a gem shortfall and the blocked purchase request, and the
 * command that signal triggers. The command copies both values onto the out-of-currency store
 * screen, names the screen and overlays it asynchronously.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Store;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Purchasing
{
	public class ShowGemStoreSignal : Signal<int, PurchaseRequest>
	{
	}

	public class ShowGemStoreCommand : HeroesCommand
	{
		[Inject]
		public int GemsNeeded { private get; set; }

		[Inject]
		public PurchaseRequest AttemptedPurchaseRequest { private get; set; }

		[Inject]
		public ScreenLoader ScreenLoader { private get; set; }

		[Inject]
		public OutOfCurrencyStoreLoadableScreen Screen { private get; set; }

		public override void Execute()
		{
			// These values are set before loading, so the screen can pass them to its view when
			// the prefab is instantiated.
			Screen.GemsNeeded = GemsNeeded;
			Screen.AttemptedPurchaseRequest = AttemptedPurchaseRequest;
			Screen.PrefabPaths.Add("Prefabs/UI/Store/OutOfCurrencyStore");
			Screen.Name = "OutOfCurrencyStore";
			ScreenLoader.OverlayScreenAsync(Screen);
		}
	}
}
