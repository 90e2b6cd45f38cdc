/*
 * Event hub screen view. Button handlers re-dispatch taps as signals, and setters fill in the
 * header, the daily battle button and the bonus class icons. SetEventState switches which object
 * lists are visible for expired, active or completed events. Bonus icons get two slots per
 * faction. Each class button dispatches its own color through BonusColorIconTappedSignal. The
 * screen also holds the progress bar, reward, boost, point-purchase and top-off subviews, which it
 * exposes as fields without driving them itself.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Utilities;
using BravoNor.UI;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.ScheduledEvents
{
	public class ScheduledEventHubScreenView : ScreenView<ScheduledEventHubScreenContext>
	{
		/// <summary>
		/// Selects one of the three GameObject lists in SetEventState.
		/// </summary>
		public enum EventState
		{
			Expired,
			Active,
			Completed
		}
		
		public GenericAnimatedScreenView EntranceAnimation;

		public Signal DismissRequestedSignal = new Signal();
		public Signal RewardCardTappedSignal = new Signal();
		public Signal ShowInfoScreenSignal = new Signal();
		public Signal DailyBattleButtonTappedSignal = new Signal();
		public Signal<CardColor> BonusColorIconTappedSignal = new Signal<CardColor>();
		
		public ColorSpriteParameter ClassIcons;
		public Image PlantBonusClassOne;
		public Button PlantBonusClassButtonOne;
		public Image PlantBonusClassTwo;
		public Button PlantBonusClassButtonTwo;
		public Image ZombieBonusClassOne;
		public Button ZombieBonusClassButtonOne;
		public Image ZombieBonusClassTwo;
		public Button ZombieBonusClassButtonTwo;
		
		public TextMeshProUGUI SingleClassBonusMultiplierLabel;
		public TextMeshProUGUI TwoClassBonusMultiplierLabel;
		
		public GameObject DailyBattleButton;
		public TextMeshProUGUI DailyBattleTipText;
		
		public LocalizedTextSetter EventHeaderLabel;
		public TextMeshProUGUI EventTimerLabel;

		public string EventExpiredLocKey;
		public string EventTimerFormatLocKey;

        public ScheduledEventBarView ProgressBar;
		
		public ScheduledEventRewardView RewardView;
		public ScheduledEventBoostIconView BoostIconView;
		public ScheduledEventPurchasePointsView PurchasePointsView;
		public ScheduledEventsPurchaseBoostsTopOffView PurchaseBoostsTopOffView;
		
		/// <summary>
		/// An object may appear in several lists. It ends up active only if it is in the list for
		/// the state being set.
		/// </summary>
		public List<GameObject> GameObjectsToShowOnlyForActiveEvents = new List<GameObject>();
		public List<GameObject> GameObjectsToShowOnlyForExpiredEvents = new List<GameObject>();
		public List<GameObject> GameObjectsToShowOnlyForCompletedEvents = new List<GameObject>();
		
		public void Dismiss()
		{
			DismissRequestedSignal.Dispatch();
		}
		
		public void OnRewardCardTapped()
		{
			RewardCardTappedSignal.Dispatch();
		}
		
		public void OnInfoButtonTapped()
		{
			ShowInfoScreenSignal.Dispatch();
		}

		public void OnDailyBattleButtonTapped()
		{
			DailyBattleButtonTappedSignal.Dispatch();
		}

		public void SetHeaderLabel(string locKey)
		{
			if (EventHeaderLabel != null)
			{
				EventHeaderLabel.SetKey(locKey);
			}
		}

		public void SetDailyBattleButtonActivationState(bool isActivated)
		{
			if (DailyBattleButton != null)
			{
				DailyBattleButton.gameObject.SetActive(isActivated);
			}
		}

		public void SetBonusIconsForColor(CardColor bonusColors)
		{
			// Colors go to plant slots when their faction is Plants and to zombie slots otherwise.
			var colorList = CardColorUtils.GetColors(bonusColors);
			
			int pIndex = 0;
			int zIndex = 0;
			foreach (CardColor nextColor in colorList)
			{
				// The lambdas capture this copy, so each button dispatches the color it was
				// assigned.
				var localSplitColor = nextColor;
				if (CardColorUtils.GetFactionForColor(nextColor) == FactionType.Plants)
				{
					// Index 0 fills slot one and every later index fills slot two. For example, a
					// third plant color would overwrite the second plant slot.
					var targetImage = (pIndex == 0) ? PlantBonusClassOne : PlantBonusClassTwo;
					var classButton = (pIndex == 0) ? PlantBonusClassButtonOne : PlantBonusClassButtonTwo;
					targetImage.sprite = ClassIcons.GetForCardColor(nextColor);
					
					// Reset button for safety
					classButton.onClick.RemoveAllListeners();
					classButton.onClick.AddListener(() =>	BonusColorIconTappedSignal.Dispatch(localSplitColor));
					
					pIndex++;
				}
				else
				{
					var targetImage = (zIndex == 0) ? ZombieBonusClassOne : ZombieBonusClassTwo;
					var classButton = (zIndex == 0) ? ZombieBonusClassButtonOne : ZombieBonusClassButtonTwo;
					targetImage.sprite = ClassIcons.GetForCardColor(nextColor);
					
					// Reset button for safety
					classButton.onClick.RemoveAllListeners();
					classButton.onClick.AddListener(() => BonusColorIconTappedSignal.Dispatch(localSplitColor));
					
					zIndex++;
				}
			}
		}

		public void SetEventState(EventState eventState)
		{
			// Every list is hidden first, so objects left over from the previous state don't stay
			// visible.
			var eventStates = (EventState[]) Enum.GetValues(typeof(EventState));

			foreach (var state in eventStates)
			{
				var objectList = GetGameObjectListForEventState(state);
				foreach (var gameObject in objectList)
				{
					gameObject.SetActive(false);
				}
			}
			
			var goList = GetGameObjectListForEventState(eventState);
			foreach (var gameObject in goList)
			{
				gameObject.SetActive(true);
			}
		}
		private IEnumerable<GameObject> GetGameObjectListForEventState(EventState state)
		{
			switch (state)
			{
				case EventState.Active:
					return GameObjectsToShowOnlyForActiveEvents;
				case EventState.Completed:
					return GameObjectsToShowOnlyForCompletedEvents;
				case EventState.Expired:
					return GameObjectsToShowOnlyForExpiredEvents;
				default:
					// Only reachable with an integer cast to EventState that matches none of its
					// three values.
					throw new ArgumentOutOfRangeException("state", state, null);
			}
		}
	}

	/// <summary>
	/// Carries the event id the hub screen is opened for.
	/// </summary>
	public class ScheduledEventHubScreenContext
	{
		public int EventId;
	}
}
