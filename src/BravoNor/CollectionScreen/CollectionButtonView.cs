/*
 * Drives the collection button and its new-card badge. The view dispatches TapSignal unless
 * interaction is disabled, and shows the badge only for a positive count. The mediator answers a
 * tap by reporting a UI behavior telemetry event from the landing screen and then dispatching
 * ShowCollectionScreenSignal. The badge is refreshed lazily: registration and each new-card change
 * for the "collection" location set a flag, and Update reads the count once and clears it.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using TMPro;
using strange.extensions.mediation.impl;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using strange.extensions.injector.api;
using BravoNor.Inventory;
using BravoNor.CollectionScreen;
using BravoNor.CopernicusEvents;

namespace BravoNor.CollectionScreen
{
	public class CollectionButtonView : View
	{
		public GameObject NewCardCounterHolder;
		public TextMeshProUGUI NewCardCounter;

		[HideInInspector]
		public Signal TapSignal = new Signal();

		/// <summary>
		/// While true, HandleTap returns before dispatching, so taps are dropped rather than
		/// queued.
		/// </summary>
		bool InteractionDisabled = false;

		public void SetInteractionDisabled(bool disable)
		{
			InteractionDisabled = disable;
		}

		public void HandleTap()
		{
			if (InteractionDisabled)
				return;

			TapSignal.Dispatch();
		}

		public void SetNewCardCount(int count)
		{
			if (NewCardCounter != null)
			{
				NewCardCounter.text = count.ToString();
			}

			// The text is set even for zero, but the holder is hidden whenever the count is zero
			// or below.
			SetNewCardCountVisibility(count > 0);
		}

		void SetNewCardCountVisibility(bool visible)
		{
			if (NewCardCounterHolder != null)
			{
				NewCardCounterHolder.SetActive(visible);
			}
		}
	}

	public class CollectionButtonViewMediator: Mediator
	{
		[Inject]
		public CollectionButtonView CollectionButtonView { private get; set; }

		[Inject]
		public ShowCollectionScreenSignal ShowCollectionScreenSignal { private get; set; }

		[Inject]
		public ReportUIBehaviorTelemetrySignal ReportUIBehaviorTelemetrySignal { private get; set; }

		[Inject]
		public NewCardDataProvider NewCardDataProvider { private get; set; }

		[Inject]
		public NewCardDataChangedInLocationSignal NewCardDataChangedInLocationSignal { private get; set; }

		/// <summary>
		/// Starts a refresh on the first Update after registration; several change notifications
		/// within one frame lead to a single count query.
		/// </summary>
		bool NeedNewCardCounterRefresh = false;

		public override void OnRegister()
		{
			CollectionButtonView.TapSignal.AddListener(HandleTap);

			NewCardDataChangedInLocationSignal.AddListener(HandleNewCardDataChanged);
			NeedNewCardCounterRefresh = true;
		}

		public override void OnRemove()
		{
			NewCardDataChangedInLocationSignal.RemoveListener(HandleNewCardDataChanged);
		}

		void HandleNewCardDataChanged(string location)
		{
			// Changes for any other location leave the badge as it is.
			if (location == "collection")
			{
				NeedNewCardCounterRefresh = true;
			}
		}

		void HandleTap()
		{
			// The telemetry event is dispatched before the screen change signal.
			ReportLandingScreenToCollectionViewUIBehaviorCopernicusEvent();
			ShowCollectionScreenSignal.Dispatch();
		}

		private void ReportLandingScreenToCollectionViewUIBehaviorCopernicusEvent()
		{
			CopernicusUIBehaviorEvent eventToReport = new CopernicusUIBehaviorEvent()
			{
				EntrySource = UIBehaviorEntrySource.LandingScreen,
				Subtype = null,
				TimeEngaged = 0,
				Type = UIBehaviorType.Collection
			};

			ReportUIBehaviorTelemetrySignal.Dispatch(eventToReport);
		}

		public void Update()
		{
			if (NeedNewCardCounterRefresh)
			{
				var count = NewCardDataProvider.GetNewCardCountInLocation("collection", true, true);
				CollectionButtonView.SetNewCardCount(count);

				NeedNewCardCounterRefresh = false;
			}
		}
	}
}
