/*
 * Drives the two-card reward choice. It loads an inspection panel for each offered card, lets the
 * player inspect or pick one, and reports the outcome once the screen's animation reaches its done
 * state. Slot 0 is the left option and slot 1 the right throughout, and the option views, load
 * requests and panels are kept in parallel lists indexed that way. Claiming stays blocked until
 * both panels have loaded and is allowed only once.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using BravoNor.Common;
using BravoNor.CardInspection;
using BravoNor.Inventory;
using BravoNor.UI;
using BravoNor.CopernicusEvents;

namespace BravoNor.GameOver
{
    public class CardRewardChoiceViewMediator : Mediator
    {
		private const string MINIINSPECTIONPANEL_PREFAB = "Prefabs/UI/MiniInspectionPanel";

		[Inject]
		public CardRewardChoiceView View { private get; set; }

		[Inject]
		public ShowCardInspectionOverlaySignal ShowCardInspectionOverlaySignal { private get; set; }

		[Inject]
		public CardRewardingCompleteSignal CardRewardingCompleteSignal { private get; set; }

		[Inject]
		public RecordCardRewardChoiceSelectionSignal RecordCardRewardChoiceSelectionSignal { private get; set; }

		[Inject]
		public AddCardsToLocalPlayerInventorySignal AddCardsToLocalPlayerInventorySignal { private get; set; }

		[Inject]
		public ResourceInstantiator ResourceInstantiator { private get; set; }

		[Inject]
		public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

		private List<ResourceLoadRequest> CardViewLoadRequests; // Cancellable reference to async load requests
		private List<CardInspectionPanelView> AttachedInspectionPanelViews;

		private List<int> RewardCards;
		private IList<CardRewardOptionView> OptionViews;

		/// <summary>
		/// Gates both tapping for inspection and picking; it becomes true only when
		/// CardRewardViewsToLoad reaches 0 and false again after the first claim.
		/// </summary>
		private bool CanClaim;
		private int CardRewardViewsToLoad;
		/// <summary>
		/// Index of the chosen slot, read when the screen animation reaches its done state.
		/// </summary>
		private int CardClaimed;

        public CardRewardChoiceViewMediator()
        {
        }

		public override void OnRegister()
		{
			View.MainCanvas.worldCamera = Camera.main;
			RewardCards = View.RewardOptionsCardIds;

			// With fewer than two offered cards the screen completes immediately and the lists
			// below stay null, which OnRemove checks for. Cards beyond the first two are ignored.
			if (RewardCards.Count < 2)
			{
				// can't show choice ui
				CardRewardingCompleteSignal.Dispatch();
				return;
			}

			OptionViews = new List<CardRewardOptionView>
			{
				View.RewardLeft,
				View.RewardRight
			};
			// Slots start null, are filled as each async load is issued, and are cleared again
			// when that load completes.
			CardViewLoadRequests = new List<ResourceLoadRequest>
			{
				null,
				null
			};
			AttachedInspectionPanelViews = new List<CardInspectionPanelView>
			{
				null,
				null
			};
			CanClaim = false;

			StartCardLoadRequests();
			SetupListeners();
		}

		public override void OnRemove()
		{
			RemoveListeners();

			// This is null when OnRegister returned early because fewer than two cards were
			// offered.
			if (CardViewLoadRequests == null)
			{
				return;
			}

			foreach (var req in CardViewLoadRequests)
			{
				// Entries are cleared on completion, so only loads still in flight get cancelled.
				if (req != null)
				{
					req.Cancel();
				}
			}
		}

		private void SetupListeners()
		{
			// Choose buttons
			OptionViews[0].RewardChooseButtonClickedSignal.AddListener(() => { HandleRewardChooseButtonClick(0); });
			// Each lambda passes a fixed slot index, so one handler serves both buttons.
			OptionViews[1].RewardChooseButtonClickedSignal.AddListener(() => { HandleRewardChooseButtonClick(1); });

			// When the screen's animator reaches the done state, HandleScreenAnimationFinished
			// does the final reporting.
			View.GetComponent<StateMachineBehaviourListener>().RegisterEnterAction(AnimatorStates.DoneState.Id, HandleScreenAnimationFinished);
		}

		private void RemoveListeners()
		{

		}
			
		private void HandleRewardTapped(int index)
		{
			if (CanClaim)
			{
				// Card inspection overlay
				var config = new CardInspectionOverlayConfig();
				// The overlay always lists both cards in slot order and opens at the tapped one;
				// for example, tapping the right card opens at index 1, and there is no wrap from
				// the last card back to the first.
				config.ItemsToBeViewed = new List<InspectionItem>
				{
					new InspectionItem(RewardCards[0]),
					new InspectionItem(RewardCards[1])
				};
				config.InitiallyViewedItemIndex = index;
				config.Wrapping = false;

				ShowCardInspectionOverlaySignal.Dispatch(config);
			}
		}

		private void HandleRewardChooseButtonClick(int index)
		{
			this.Claim(index);
		}

		private void Claim(int index)
		{
			if (!CanClaim)
			{
				return;
			}

			CanClaim = false;

			// Grants one copy of the chosen card ID to the local inventory.
			AddCardsToLocalPlayerInventorySignal.Dispatch(new Dictionary<int, int>{ { RewardCards[index], 1 } });

			// Card preview
			var pickedPanel = AttachedInspectionPanelViews[index];
			pickedPanel.PlayFrameHideAnimation(()=>{});
			pickedPanel.NewMarkerPrefab.SetActive(false);

			// Hide other choice
			var otherIndex = index == 0 ? 1 : 0;
			var otherPanel = AttachedInspectionPanelViews[otherIndex];
			otherPanel.PlayFrameHideAnimation(()=>{});
			otherPanel.NewMarkerPrefab.SetActive(false);

			View.PlayAnimation(index == 0 ? "SelectedLeft" : "SelectedRight");

			CardClaimed = index;  
		}

		private void HandleOptionAnimationFinished(int index)
		{
			AttachedInspectionPanelViews[index].SetFocusedPanel(false);
		}

		private void HandleScreenAnimationFinished(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
		{
			// Make sure focused panel is turned off on both cards
			foreach (var view in AttachedInspectionPanelViews)
			{
				view.SetFocusedPanel(false);
			}
				
			// Reports the left card ID, the right card ID and the chosen one, in that order, and
			// then signals completion.
			this.RecordCardRewardChoiceSelectionSignal.Dispatch(RewardCards[0], RewardCards[1], RewardCards[CardClaimed]);

			this.CardRewardingCompleteSignal.Dispatch();
		}

		private void StartCardLoadRequests()
		{
			CardRewardViewsToLoad = 2;

			// Both loads use the same prefab, and each callback captures its own slot index.
			CardViewLoadRequests[0] = ResourceInstantiator.InstantiatePrefabAsync<CardInspectionPanelView>(MINIINSPECTIONPANEL_PREFAB, view => HandleMiniInspectionViewCreated(view, 0));

			CardViewLoadRequests[1] = ResourceInstantiator.InstantiatePrefabAsync<CardInspectionPanelView>(MINIINSPECTIONPANEL_PREFAB, view => HandleMiniInspectionViewCreated(view, 1));
		}

		private void HandleMiniInspectionViewCreated(CardInspectionPanelView view, int index)
		{
			// Clearing the request marks this load as finished, so OnRemove will not cancel it.
			CardViewLoadRequests[index] = null;
			AttachedInspectionPanelViews[index] = view;

			// The panel takes the attach point's layer so it renders with the option view it
			// joins. Parenting with worldPositionStays false keeps the prefab's local position,
			// rotation and scale relative to the attach point.
			UIUtilities.SetLayerRecursively(view.gameObject, OptionViews[index].RewardAttachPoint.layer);
            
			// Setup view for being in the Card Reward Overlay
			view.transform.SetParent(OptionViews[index].RewardAttachPoint.transform, false);

			view.SetInspectedCard(RewardCards[index]);
			view.SetFocusedPanel(true);
			view.PlayFrameRevealAnimation();

			// Tapping a card opens the inspection overlay
			view.TappedSignal.AddListener(() => { HandleRewardTapped(index); });

			// Counts down from the 2 set in StartCardLoadRequests: the first loaded panel leaves 1
			// and the second leaves 0, whichever finishes first, and only then may the player
			// claim.
			CardRewardViewsToLoad--;
			if (CardRewardViewsToLoad == 0)
			{
				CanClaim = true;
			}

			// Check if user has card
			if (view.NewMarkerPrefab != null)
			{
				// A card is marked new when the local inventory holds zero or fewer copies of it.
				bool isNewCard = PlayerInventoryUtility.GetCardInventoryCount(view.InspectedItem.CardId, this.PlayerInventoryHolder.GetLocalPlayerInventory().Cards) <= 0;
				view.NewMarkerPrefab.SetActive(isNewCard);
			}
		}
    }
}
