/*
 * Simulates SKU validation for the cheat purchase flow and ignores the SKU: a coroutine waits the
 * delay configured in the injected context, then reports the context's preset result.
 */
using BravoNor.Cheats;
using BravoNor.Engine.Utilities;
using System;
using System.Collections;
using UnityEngine;

namespace BravoNor.Purchasing
{
	public class CheatPurchaseFlowSkuValidationService : SkuValidationService
	{
		private Action<SkuValidationServiceResults> OnCompletion;

		[Inject]
		public CheatPurchaseFlowContext CheatPurchaseFlowContext { private get; set; }

		[Inject]
		public IRoutineRunner RoutineRunner { private get; set; }

		public void ValidateSku(string sku, Action<SkuValidationServiceResults> onCompletion)
		{
			// The callback is held in a single field, so a second call before the delay ends
			// replaces the callback that both coroutines will invoke.
			OnCompletion = onCompletion;
			RoutineRunner.StartCoroutine(FakeServiceCall());
		}

		private IEnumerator FakeServiceCall()
		{
			yield return new WaitForSeconds(CheatPurchaseFlowContext.GetServiceDelayInSeconds());
			OnCompletion(CheatPurchaseFlowContext.GetSkuValidationServiceResults());
		}
	}
}
